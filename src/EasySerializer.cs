/*
 * Writes any object graph to a file with BinaryFormatter and reads it back, both paths setting the
 * same Mono environment variable before the formatter runs and resolving types through
 * VersionDeserializationBinder. Reading returns null when the file is absent. Both methods close
 * the stream in a finally block, so an exception from the formatter still releases the file before
 * it propagates to the caller.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;


public class EasySerializer {
	
	/// <summary>
	/// Serialize an object to specified file
	/// </summary>
	/// <param name="serializableObject">Object to serialize</param>
	/// <param name="filePath">File to serialize to</param>
	public static void SerializeObjectToFile(object serializableObject, string filePath)
	{
		//First we need to set the right environment variable
		//to tell the Mono runtime to close the gap between serialization
		//and internal class versions...
		SetEnvironmentVariables();
		
		// FileMode.Create overwrites an existing file from the start, so the previous contents are
		// gone as soon as the stream opens.
		Stream outputStream = File.Open(filePath, FileMode.Create);
		
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new VersionDeserializationBinder();
		try {
			bf.Serialize(outputStream, serializableObject);
		} finally {
			outputStream.Close();
		}
	}
	
	/// <summary>
	/// Deserialize an object from file
	/// </summary>
	/// <param name="filePath">File to deserialize from</param>
	/// <returns>Type of object...</returns>
	public static object DeserializeObjectFromFile(string filePath)
	{
		// An absent file yields null instead of an exception, so callers must check for null; the
		// catch below returns null in the same way if the file vanishes between this check and the
		// open.
		if (!File.Exists(filePath)) {
			return null;
		}
		
		//First we need to set the right environment variable
		//to tell the Mono runtime to close the gap betwee serialization
		//and internal class version...
		SetEnvironmentVariables();
		
		Stream inputStream = null;
		
		try {
			inputStream = File.Open(filePath, FileMode.Open);
		} catch (FileNotFoundException) {
			return null;
		}
		
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new VersionDeserializationBinder();
		object obj;
		try {
			// Exceptions from Deserialize are not caught; they reach the caller after the finally
			// block closes the stream.
			obj = bf.Deserialize(inputStream);
		} finally {
			inputStream.Close();
		}
		
		return obj;
	}
	
	private static void SetEnvironmentVariables()
	{
		//Set the environment variable to solve versions problems...
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}
}

/// <summary>
/// Allows us to deserialize different versions of the assembly's classes...
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{ 
	public override Type BindToType( string assemblyName, string typeName )
	{ 
		if ( !string.IsNullOrEmpty( assemblyName ) && !string.IsNullOrEmpty( typeName ) )
		{ 
			Type typeToDeserialize = null; 
			
			// The assembly name recorded in the stream is discarded and the type is looked up in
			// the executing assembly, e.g. "Foo" recorded against an older assembly name becomes
			// "Foo, <current full name>"; Type.GetType returns null if the type is not there.
			assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
			typeToDeserialize = Type.GetType( String.Format( "{0}, {1}", typeName, assemblyName ) ); 
			
			return typeToDeserialize; 
		} 
		
		// A null or empty assembly or type name also returns null.
		return null; 
	}
}
