/*
 * Writes every SavableObject in the scene to saves/<name>.save.txt under a root element holding
 * the save name. Loading matches each saved uid to a live object and lets that object read its own
 * content. The saves folder is created on demand before writing.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;
using System.IO;

/* SaveGame handles the storage and retrieval of save games.
 */
[Serializable]
public class SaveGame : ScriptableObject {
    private string saveGameName = "unnamed save game";

    public void save(string filename) {
        savesFolderExists();

        saveGameName = filename;

        string saveFilePath = "saves/" + filename + ".save.txt";

        // Any earlier file of that name is removed first; File.Delete does not throw when the file
        // is absent.
        File.Delete(saveFilePath);

        using XmlWriter writer = XmlWriter.Create(saveFilePath);

        writer.WriteStartDocument();
        writer.WriteWhitespace("\n");

        writer.WriteStartElement("Karst-SaveGame");
            writer.WriteWhitespace("\n");

        writer.WriteElementString("name", saveGameName);
        writer.WriteWhitespace("\n");

        // Each object writes one SavableObject element, with uid first, which deserialize depends
        // on.
        SavableObject[] objects = (FindObjectsOfType(typeof(SavableObject)) as SavableObject[]);
        foreach(SavableObject o in objects) {
            o.WriteXml(writer);
        }

        writer.WriteEndElement(); // end Karst-SaveGame
        writer.WriteWhitespace("\n");

        writer.WriteEndDocument();

        writer.Close();
    }

    private void savesFolderExists() {
        string path = "saves";
        if(!Directory.Exists(path)) {
            Directory.CreateDirectory(path);
        }
    }

    public void load(string filename) {
        this.deserialize(filename);
    }

    private void deserialize(string filename) {
        string saveFilePath = "saves/" + filename + ".save.txt";
        Hashtable objs = new Hashtable();

        // first, populate a data structure with the currently existing savable objects. key is the UID.
        SavableObject[] curLevelObjs = (FindObjectsOfType(typeof(SavableObject)) as SavableObject[]);
        foreach(SavableObject o in curLevelObjs) {
            objs[o.uid] = o;
        }

        using(XmlReader reader = XmlReader.Create(saveFilePath)) {
            while(reader.ReadToFollowing("SavableObject")) {
                // The uid is the first element after each SavableObject start, as WriteXMLStart
                // writes it.
                reader.ReadToFollowing("uid");
                int id = reader.ReadElementContentAsInt();

                // Unknown uids are logged and skipped; the next ReadToFollowing moves past their
                // content.
                if(objs.ContainsKey(id)) {
                    (objs[id] as SavableObject).ReadXmlContent(reader);
                }else {
                    Debug.Log("found an object with ID(" + id + ") that does not exists");
                }
            }
        }
    }

    private void applySaveData() {
    }
}
