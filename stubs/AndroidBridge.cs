// Stand-in for Unity's Java bridge (the Android side is a host these machines lack): a Java object is a set of
// fields, a class keeps its static fields, and the host's activity answers Call by overriding it.
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly Dictionary<string, object> fields = new();

		/// <summary>A field as T; the host may give any value that converts to it, as the text of a number.</summary>
		public T Get<T>(string fieldName) => (T)Convert.ChangeType(fields[fieldName], typeof(T), CultureInfo.InvariantCulture);
		public void Set<T>(string fieldName, T val) => fields[fieldName] = val;
		public virtual void Call(string methodName, params object[] args) { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly Dictionary<string, Dictionary<string, object>> statics = new();
		readonly string className;

		public AndroidJavaClass(string className) => this.className = className;

		Dictionary<string, object> Statics => statics.TryGetValue(className, out var s) ? s : statics[className] = new();
		public T GetStatic<T>(string fieldName) => (T)Statics[fieldName];
		public void SetStatic<T>(string fieldName, T val) => Statics[fieldName] = val;
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface) { }

		/// <summary>A call from Java: runs this proxy's own method of that name, private ones too.</summary>
		public virtual object Invoke(string methodName, object[] args) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
	}
}
