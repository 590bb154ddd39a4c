/*
 * Maps an XML document of weapon stats, grouped into four category arrays, to GunClass objects and
 * back. Save writes the collection to a file path, while Load and LoadFromText rebuild it from the
 * bundled guns resource or from a given string.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

[XmlRoot("GunCollection")]
public class GunCollection
{
	/// <summary>
	/// Each category becomes a wrapper element with one child element per weapon, for example a
	/// Pistols element holding Pistol items.
	/// </summary>
	[XmlArray("Pistols"),XmlArrayItem("Pistol")]
	public GunClass[] Pistols;

	[XmlArray("ShotGuns"),XmlArrayItem("ShotGun")]
	public GunClass[] ShotGuns;

	[XmlArray("MachineGuns"),XmlArrayItem("MachineGun")]
	public GunClass[] MachineGuns;

	[XmlArray("LaserGuns"),XmlArrayItem("LaserGun")]
	public GunClass[] LaserGuns;


	public void Save(string path)
	{
		var serializer = new XmlSerializer(typeof(GunCollection));
		// FileMode.Create overwrites any existing file at the path, and the using block closes the
		// stream once serializing is done.
		using(var stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}

	public static GunCollection Load(string path)
	{
		// Reads the text asset named guns from a Resources folder; if no such asset exists, asset
		// is null and reading its text throws.
		TextAsset asset=(TextAsset)Resources.Load("guns",typeof(TextAsset));
		var serializer = new XmlSerializer(typeof(GunCollection)); 

		StringReader reader = new StringReader(asset.text);
		return serializer.Deserialize(reader) as GunCollection;
	}

	private string GetDataPath()
	{
		// Only the iOS player and the Windows editor get a path; every other platform yields null.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return Application.persistentDataPath;
		} else if(Application.platform == RuntimePlatform.WindowsEditor){
			return Application.dataPath+"/Resources";
		}
		return null;
	}
	//Loads the xml directly from the given string. Useful in combination with www.text.
	public static GunCollection LoadFromText(string text) 
	{
		var serializer = new XmlSerializer(typeof(GunCollection));

		return serializer.Deserialize(new StringReader(text)) as GunCollection;
	}
}
public class GunClass
{
	/// <summary>
	/// Name is written as an attribute on the weapon element, while the remaining fields become
	/// child elements.
	/// </summary>
	[XmlAttribute("name")]
	public string Name;
	public int Damage;
	public int Range;
	public int Bullets;
	public int Tier;
	public int Status;
	public int Price;
	public float Cooldown;
}
