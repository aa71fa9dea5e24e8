/*
 * Redirects deserialized types whose assembly name starts with "oldAssemblyName" to the assembly
 * holding SaveFile, so lookups resolve against the running assembly.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class MyBinder : SerializationBinder
{
	[NonSerialized]
	public static string assemblyToUse = typeof(SaveFile).Assembly.FullName;

	public override Type BindToType(string assemblyName, string typeName)
	{
		string assembly = assemblyName.StartsWith("oldAssemblyName") ? assemblyToUse : assemblyName;
		string fullTypeName = typeName + ", " + assembly;
		return Type.GetType(fullTypeName);
	}
}
