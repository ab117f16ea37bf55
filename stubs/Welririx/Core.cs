// Stand-in for the Welririx framework (Welririx.Core): results, defaults, conversions, components and strings.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Welririx.Core
{
	/// <summary>
	/// Severity of a result.
	/// </summary>
	public enum ResultSeverity
	{
		Success,
		Failure
	}

	/// <summary>
	/// The outcome of an operation; adding two results keeps the failures and their messages.
	/// </summary>
	public class Result
	{
		/// <summary>
		/// A successful result.
		/// </summary>
		public static readonly Result Success = new Result(null, 0, ResultSeverity.Success, NullDefault.StringDefault);

		/// <summary>
		/// Creates the result of p_objSource with its code, severity and message.
		/// </summary>
		public Result(object p_objSource, long p_lCode, ResultSeverity p_eSeverity, string p_sMessage)
		{
			IsSuccess = p_eSeverity != ResultSeverity.Failure;
			Message = p_sMessage;
		}

		/// <summary>
		/// False when the result holds a failure.
		/// </summary>
		public bool IsSuccess { get; private set; }

		/// <summary>
		/// The messages of the failures.
		/// </summary>
		public string Message { get; private set; }

		/// <summary>
		/// Joins two results: a failure in either makes a failure with both messages.
		/// </summary>
		public static Result operator +(Result p_resFirst, Result p_resSecond)
		{
			Result res = p_resFirst;
			if(!p_resSecond.IsSuccess)
				res = p_resFirst.IsSuccess ? p_resSecond : new Result(null, 0, ResultSeverity.Failure, p_resFirst.Message + " " + p_resSecond.Message);
			return res;
		}
	}

	/// <summary>
	/// The values that stand for "not set".
	/// </summary>
	public static class NullDefault
	{
		public const bool BoolDefault = false;
		public const string StringDefault = "";
		public const decimal DecimalDefault = 0m;
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
	}

	/// <summary>
	/// Conversions that give the default value instead of failing.
	/// </summary>
	public static class Converter
	{
		/// <summary>
		/// The value as an int; 0 when it is not a number.
		/// </summary>
		public static int CastToInt(object p_objValue)
		{
			int iValue;
			int.TryParse(CastToString(p_objValue), out iValue);
			return iValue;
		}

		/// <summary>
		/// The value as a string; "" for null.
		/// </summary>
		public static string CastToString(object p_objValue)
		{
			return Convert.ToString(p_objValue);
		}

		/// <summary>
		/// True for "True" in any case, otherwise false.
		/// </summary>
		public static bool StringToBoolean(string p_sValue)
		{
			bool bValue;
			bool.TryParse(p_sValue, out bValue);
			return bValue;
		}
	}

	/// <summary>
	/// The components of an applet, by internal ID.
	/// </summary>
	public class ComponentList
	{
		private readonly Dictionary<string, object> m_dicComponents = new Dictionary<string, object>();

		/// <summary>
		/// Adds a component under its internal ID.
		/// </summary>
		public void Add(object p_objComponent, string p_sID)
		{
			m_dicComponents[p_sID] = p_objComponent;
		}

		/// <summary>
		/// The component with the internal ID, or null.
		/// </summary>
		public object GetByID(string p_sID)
		{
			object objComponent;
			m_dicComponents.TryGetValue(p_sID, out objComponent);
			return objComponent;
		}
	}

	/// <summary>
	/// Localised strings from the .resx file of the class that owns them.
	/// </summary>
	public class Strings
	{
		/// <summary>
		/// The string of the owner's class for the key, or null when it has none.
		/// </summary>
		public string LoadLocalString(string p_sKey, object p_objOwner)
		{
			Type objType = p_objOwner.GetType();
			return new ResourceManager(objType.FullName, objType.Assembly).GetString(p_sKey);
		}

		/// <summary>
		/// Puts the string of the owner's class for the key into p_sValue; fails when it has none.
		/// </summary>
		public Result LoadLocalString(ref string p_sValue, object p_objOwner, string p_sKey)
		{
			Result res = Result.Success;
			p_sValue = LoadLocalString(p_sKey, p_objOwner);
			if(null == p_sValue)
				res += new Result(this, 0, ResultSeverity.Failure, "No string " + p_sKey + " for " + p_objOwner.GetType().FullName + ".");
			return res;
		}
	}

	/// <summary>
	/// The application: components by moniker and its strings.
	/// </summary>
	public static class ServerApplication
	{
		private static readonly Strings m_objStrings = new Strings();

		/// <summary>
		/// The localised strings.
		/// </summary>
		public static Strings Strings
		{
			get { return m_objStrings; }
		}

		/// <summary>
		/// Creates the component whose class has the moniker as its full name, for the user.
		/// </summary>
		public static object NewComponent(string p_sMoniker, string p_sUser)
		{
			return Activator.CreateInstance(FindType(p_sMoniker), p_sUser);
		}

		/// <summary>
		/// The class whose full name is the moniker, from the loaded assemblies.
		/// </summary>
		internal static Type FindType(string p_sMoniker)
		{
			Type objType = null;
			foreach(Assembly objAssembly in AppDomain.CurrentDomain.GetAssemblies())
				objType = objType ?? objAssembly.GetType(p_sMoniker);
			return objType;
		}
	}
}
