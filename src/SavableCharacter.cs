/*
 * Saves and restores the player's position, rotation, scale and the scene's Health value as
 * elements inside the record the base class opens. Values are written with Unity's ToString forms
 * and parsed back with the base class helpers.
 */
using System.Xml;
using UnityEngine;

/* Not really savable, just for setting up the correct position
 * and health for the character.
 */
public class SavableCharacter : SavableObject {
    public override void WriteXMLContent(XmlWriter writer) {
        float health = (FindObjectOfType(typeof(Health)) as Health).health;

        writer.WriteElementString("position", transform.position.ToString());
        writer.WriteWhitespace("\n");
        writer.WriteElementString("rotation", transform.rotation.ToString());
        writer.WriteWhitespace("\n");
        writer.WriteElementString("scale", transform.localScale.ToString());
        writer.WriteWhitespace("\n");

        // Health is found by scene search, not on this object, both here and when reading.
        writer.WriteElementString("health", health.ToString());
        writer.WriteWhitespace("\n");
    }

    public override void ReadXmlContent(XmlReader reader) {
        // ReadToFollowing only moves forward, so elements must be read in the order they were
        // written.
        reader.ReadToFollowing("position");
        string stringPos = reader.ReadElementContentAsString();
        transform.position = stringToVector3(stringPos);

        reader.ReadToFollowing("rotation");
        string stringRot = reader.ReadElementContentAsString();
        transform.rotation = stringToQuaternion(stringRot);

        reader.ReadToFollowing("scale");
        string stringScale = reader.ReadElementContentAsString();
        transform.localScale = stringToVector3(stringScale);

        reader.ReadToFollowing("health");
        Health h = (FindObjectOfType(typeof(Health)) as Health);
        h.health = reader.ReadElementContentAsFloat();

    }

}
