using System.Xml;
using UnityEngine;

/* SoundTrigger must be used with a game object containing a boxcollider trigger volume and an audio source
 * plays/activates the audiosource once per level
 */
public class SoundTrigger : SavableObject {
    /// <summary>
    /// Saved and restored so the sound stays spent after a load.
    /// </summary>
    bool played;

    void OnTriggerEnter(Collider c) {
        // Only the collider named FPS sets it off.
        if(!played && c.name == "FPS") {
            audio.Play();
            played = true;
        }
    }

    public override void WriteXMLContent(XmlWriter writer) {
        writer.WriteElementString("played", XmlConvert.ToString(played));
        writer.WriteWhitespace("\n");
    }

    public override void ReadXmlContent(XmlReader reader) {
        reader.ReadToFollowing("played");
        // Reads the "true"/"false" text that XmlConvert.ToString wrote.
        played = reader.ReadElementContentAsBoolean();
    }
}
