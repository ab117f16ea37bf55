// Stand-in for the Welririx framework (Welririx.Core): results, defaults, conversions, components and strings.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Welririx.Core
{
	public enum ResultSeverity { Success, Failure }

	/// <summary>The outcome of an operation; adding results keeps the failures and their messages.</summary>
	public class Result
	{
		public static readonly Result Success = new Result(null, 0, ResultSeverity.Success, NullDefault.StringDefault);

		public Result(object p_objSource, long p_lCode, ResultSeverity p_eSeverity, string p_sMessage)
		{
			IsSuccess = p_eSeverity != ResultSeverity.Failure;
			Message = p_sMessage;
		}

		public readonly bool IsSuccess;
		public readonly string Message;

		public static Result operator +(Result p_resFirst, Result p_resSecond)
		{
			Result res = p_resFirst;
			if(!p_resSecond.IsSuccess)
				res = p_resFirst.IsSuccess ? p_resSecond : new Result(null, 0, ResultSeverity.Failure, p_resFirst.Message + " " + p_resSecond.Message);
			return res;
		}
	}

	public static class NullDefault
	{
		public const bool BoolDefault = false;
		public const string StringDefault = "";
		public const decimal DecimalDefault = 0m;
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
	}

	public static class Converter
	{
		public static int CastToInt(object p_objValue)
		{
			int iValue;
			int.TryParse(CastToString(p_objValue), out iValue);
			return iValue;
		}

		public static string CastToString(object p_objValue)
		{
			return Convert.ToString(p_objValue);
		}

		public static bool StringToBoolean(string p_sValue)
		{
			bool bValue;
			bool.TryParse(p_sValue, out bValue);
			return bValue;
		}
	}

	public class ComponentList
	{
		private readonly Dictionary<string, object> m_dicComponents = new Dictionary<string, object>();

		public void Add(object p_objComponent, string p_sID)
		{
			m_dicComponents[p_sID] = p_objComponent;
		}

		public object GetByID(string p_sID)
		{
			object objComponent;
			m_dicComponents.TryGetValue(p_sID, out objComponent);
			return objComponent;
		}
	}

	/// <summary>Localised strings from the .resx file of the owner's class.</summary>
	public class Strings
	{
		public string LoadLocalString(string p_sKey, object p_objOwner)
		{
			Type objType = p_objOwner.GetType();
			return new ResourceManager(objType.FullName, objType.Assembly).GetString(p_sKey);
		}

		/// <summary>Fails when there is no string for the key.</summary>
		public Result LoadLocalString(ref string p_sValue, object p_objOwner, string p_sKey)
		{
			Result res = Result.Success;
			p_sValue = LoadLocalString(p_sKey, p_objOwner);
			if(null == p_sValue)
				res += new Result(this, 0, ResultSeverity.Failure, "No string " + p_sKey);
			return res;
		}
	}

	public static class ServerApplication
	{
		public static readonly Strings Strings = new Strings();

		/// <summary>Creates the component whose class's full name is the moniker.</summary>
		public static object NewComponent(string p_sMoniker, string p_sUser)
		{
			return Activator.CreateInstance(FindType(p_sMoniker), p_sUser);
		}

		internal static Type FindType(string p_sMoniker)
		{
			Type objType = null;
			foreach(Assembly objAssembly in AppDomain.CurrentDomain.GetAssemblies())
				objType = objType ?? objAssembly.GetType(p_sMoniker);
			return objType;
		}
	}
}
