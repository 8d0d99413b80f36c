/*
 * Trigger volume that saves to auto_save when the object named FPS enters, then destroys itself if
 * one_shot is set. Its XML persistence stores one_shot in a used element.
 */
using UnityEngine;
using System.Xml;

public class AutoSave : SavableObject {

	public bool one_shot = false;

	void saveNow(){
		SaveGame save = ScriptableObject.CreateInstance<SaveGame>();
		save.save("auto_save");
	}

	void OnTriggerEnter(Collider c){
		if (c.name == "FPS"){
			saveNow();
			if (one_shot)
				Destroy(gameObject);
		}
	}

	public override void WriteXMLContent(XmlWriter writer){
		writer.WriteElementString("used", XmlConvert.ToString(one_shot));
		writer.WriteWhitespace("\n");
	}

	public override void ReadXmlContent(XmlReader reader){
		// Reads the next used element, the one WriteXMLContent wrote.
		reader.ReadToFollowing("used");
		one_shot = reader.ReadElementContentAsBoolean();
	}
}
