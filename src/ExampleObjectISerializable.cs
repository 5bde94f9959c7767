using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class ExampleObjectISerializable : ISerializable 
{
	public string m_text_1 = null;
	public string m_text_2 = null;
	
	public ExampleObjectISerializable()
	{
	}
	
	/// <summary>
	/// The deserialization constructor ISerializable needs. Keys must match those written in
	/// GetObjectData, and a stored null reads back as null.
	/// </summary>
	public ExampleObjectISerializable( SerializationInfo info, StreamingContext context )
	{
		m_text_1 = info.GetValue("m_text_1", typeof(string)) as string;
		m_text_2 = info.GetValue("m_text_2", typeof(string)) as string;	
	}
	//Implement this method to serialize data. The method is called 
	//on serialization.
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		//You can use any custom name for your name-value pair. But make sure you
		//read the values with the same name. For ex:- If you write EmpId as "EmployeeId"
		//then you should read the same with "EmployeeId"
		info.AddValue("m_text_1",m_text_1);
		info.AddValue("m_text_2", m_text_2);
	} 	
}
