// Stand-in for the engine's AndroidJavaClass / AndroidJavaObject (the bridge to Java on the device).
// Calls go to Java-class stand-ins registered by class name:
//   AndroidJavaClass.Register("com.example.Plugin", standIn);   // standIn : IJavaStandIn
// CallStatic on an AndroidJavaClass of that name calls standIn.Call(method, args). A stand-in that
// returns a Java object returns another IJavaStandIn; CallStatic<AndroidJavaObject>/Call<AndroidJavaObject>
// wrap it, and Call on that AndroidJavaObject goes to its Call. Other results are cast to the asked type
// (return exactly that type: string, int, bool...). Constructing an AndroidJavaClass whose name has no
// stand-in throws, as a missing Java class would.
// Java answers the game the way the device does, by message to a GameObject by name:
//   AndroidJavaClass.UnitySendMessage("IABObject", "OnInitBillingOK", "ok");
// Built in: "java.util.Locale" (getDefault() -> getLanguage/getCountry/toString/getDisplayCountry/
// getISO3Country from the machine's LANG; unset or C means en_US).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>A Java class (its static side) or a Java object: answers calls by method name.</summary>
	public interface IJavaStandIn
	{
		object Call(string method, object[] args);
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly IJavaStandIn target_;

		internal AndroidJavaObject(IJavaStandIn target)
		{
			target_ = target;
		}

		internal IJavaStandIn StandIn
		{
			get { return target_; }
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Result<T>(target_.Call(methodName, args));
		}

		public void Dispose()
		{
		}

		internal static T Result<T>(object value)
		{
			if (value == null)
				return default(T);
			if (typeof(T) == typeof(AndroidJavaObject) && value is IJavaStandIn standIn)
				return (T)(object)new AndroidJavaObject(standIn);
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly Dictionary<string, IJavaStandIn> classes_ = new Dictionary<string, IJavaStandIn>
		{
			{ "java.util.Locale", new JavaLocaleClass() },
		};

		/// <summary>Registers (or replaces) the stand-in for a Java class name.</summary>
		public static void Register(string className, IJavaStandIn statics)
		{
			classes_[className] = statics;
		}

		public AndroidJavaClass(string className) : base(Find(className))
		{
		}

		static IJavaStandIn Find(string className)
		{
			if (classes_.TryGetValue(className, out IJavaStandIn standIn))
				return standIn;
			throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className + " (no stand-in registered)");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Result<T>(StandIn.Call(methodName, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			StandIn.Call(methodName, args);
		}

		/// <summary>For stand-ins: sends a message to the live GameObject of that name, as Java's UnityPlayer.UnitySendMessage does.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject target = GameObject.Find(objectName);
			if (target != null)
				target.SendMessage(methodName, message);
		}
	}

	/// <summary>java.util.Locale: the static side.</summary>
	sealed class JavaLocaleClass : IJavaStandIn
	{
		public object Call(string method, object[] args)
		{
			if (method == "getDefault")
				return new JavaLocale(MachineLocale.Language, MachineLocale.Country);
			throw new MissingMethodException("java.util.Locale", method);
		}
	}

	/// <summary>A java.util.Locale object.</summary>
	sealed class JavaLocale : IJavaStandIn
	{
		readonly string language_;
		readonly string country_;

		public JavaLocale(string language, string country)
		{
			language_ = language;
			country_ = country;
		}

		public object Call(string method, object[] args)
		{
			switch (method)
			{
				case "getLanguage": return language_;
				case "getCountry": return country_;
				case "toString": return country_.Length > 0 ? language_ + "_" + country_ : language_;
				case "getDisplayCountry": return country_.Length > 0 ? Region.NativeName : "";
				case "getISO3Country": return country_.Length > 0 ? Region.ThreeLetterISORegionName : "";
			}
			throw new MissingMethodException("java.util.Locale", method);
		}

		RegionInfo Region
		{
			get { return new RegionInfo(language_ + "-" + country_); }
		}
	}
}
