using System;
using System.Runtime.Serialization;

[Serializable]
public class MyBinder : SerializationBinder
{
	[NonSerialized]
	public static string assemblyToUse = typeof(SaveFile).Assembly.FullName;

	public override Type BindToType(string assemblyName, string typeName)
	{
		string text = ((!assemblyName.StartsWith("oldAssemblyName")) ? assemblyName : assemblyToUse);
		string typeName2 = typeName + ", " + text;
		return Type.GetType(typeName2);
	}
}
