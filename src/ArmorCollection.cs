using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.IO;

public class ArmorClass
{
	[XmlAttribute("name")]
	public string Name;
	public int Armor; //Armor attribute is single and not in an array, so it's saved as an element
	public int Health; //Armor attribute is single and not in an array, so it's saved as an element
	public int Price; //Armor attribute is single and not in an array, so it's saved as an element
	public int Tier; //Armor attribute is single and not in an array, so it's saved as an element

}

[XmlRoot("ArmorCollection")]
public class ArmorCollection
{
	[XmlArray("Armors"),XmlArrayItem("Armor")]
	public ArmorClass[] Armors;
	
	//Save the Array
	public void Save(string path)
	{
		var serializer = new XmlSerializer(typeof(ArmorCollection));
		using(var stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}

	//Load the Array
	public static ArmorCollection Load(string path)
	{
		var asset = (TextAsset)Resources.Load("armors", typeof(TextAsset));
		var serializer = new XmlSerializer(typeof (ArmorCollection));
		var reader = new StringReader(asset.text);
		return serializer.Deserialize(reader) as ArmorCollection;
	}


	string GetDataPath() {
		
		
		if ( Application.platform == RuntimePlatform.Android )
			return Application.persistentDataPath;
		
		if ( Application.platform == RuntimePlatform.OSXEditor )
			return Application.dataPath +"/Resources";
		
		return null;
    }
	
	
	public static ArmorCollection LoadFromText(string text) 
	{
		var serializer = new XmlSerializer(typeof(ArmorCollection));
		return serializer.Deserialize(new StringReader(text)) as ArmorCollection;
	}
		
}
