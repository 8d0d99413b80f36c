using System.Xml;
using UnityEngine;

/* this script is attached to most objects with which the player can interact
 * 
 * used for global save/load functionality
 * 
 * defines format for writing to/reading from xml
 * and contains basic functionality of its own (ID, position)
 * ID should be updated as soon as possible, to ensure that the Save/Load objects
 * know what to expect. Position isn't _terribly_ important, as the most important
 * information can be stored in all of it's children.
 *
 * each script inherits from this one, will override the WriteXMLContent and
 * ReadXmlContent functions
 */
public class SavableObject : MonoBehaviour {
#region variables
    /// <summary>
    /// -1 marks an unset uid; objects sharing a uid overwrite each other in the load table.
    /// </summary>
    public int uid = -1;
#endregion

#region public functions
    /* parent of the XML functions
     * handles ordering the writing
     */
    public void WriteXml(XmlWriter writer) {
        // Start, content, end must stay in this order so every override ends up inside its own
        // SavableObject element.
        WriteXMLStart(writer);
        WriteXMLContent(writer);
        WriteXMLEnd(writer);
    }

    /* base writing, to support children writes
     * 
     * format:
     * <SavableObject>
     *  <UID>##</UID>
     * ...
     */
    private void WriteXMLStart(XmlWriter writer) {
        writer.WriteStartElement("SavableObject");
        writer.WriteWhitespace("\n");
        
        writer.WriteElementString("uid", uid.ToString());
        writer.WriteWhitespace("\n");
    }

    /* function for child classes to override
     * should write to the XML file all fields
     * which will be needed on readback
     */
    public virtual void WriteXMLContent(XmlWriter writer) {
        writer.WriteElementString("position", transform.position.ToString());
        writer.WriteWhitespace("\n");
    }

    /* format:
     *  ...
     * </SavableObject>
     */
    private void WriteXMLEnd(XmlWriter writer) {
        writer.WriteEndElement(); //end SavableObject
        writer.WriteWhitespace("\n\n");
    }


    /* reads content that's specific to this savable object only.
     * by default, will only read the position and update accordingly.
     * should be overridden.
     */
    public virtual void ReadXmlContent(XmlReader reader) {
        // ReadToFollowing searches forward and can run past this object's end element into the
        // next one if position is missing.
        reader.ReadToFollowing("position");
        string stringPos = reader.ReadElementContentAsString();
        transform.position = stringToVector3(stringPos);
    }

#endregion

#region protected functions
    /// <summary>
    /// Expects the "(x, y, z)" form; any other count of parts gives the zero vector.
    /// </summary>
    protected Vector3 stringToVector3(string s) {
        Vector3 ret = new Vector3(0,0,0);
        /* ok, so Vector3.ToString returns "(x, y, z)". need to know it's size, and split it to read the correct doubles */
        s = s.Trim(new char[] {' ', '(', ')'});
        string[] split = s.Split(new char[] {','});

        if(split.Length != 3) {
            return ret;
        }

        ret.x = (float)System.Convert.ToDouble(split[0]);
        ret.y = (float)System.Convert.ToDouble(split[1]);
        ret.z = (float)System.Convert.ToDouble(split[2]);

        return ret;
    }

    protected Quaternion stringToQuaternion(string s) {
        // A wrong part count returns all zeros, which is not a valid rotation.
        Quaternion ret = new Quaternion(0,0,0,0);
        /* ok, so Quaternion.ToString returns "(x, y, z, w)". need to know it's size, and split it to read the correct doubles */
        s = s.Trim(new char[] {' ', '(', ')'});
        string[] split = s.Split(new char[] {','});

        if(split.Length != 4) {
            return ret;
        }

        ret.x = (float)System.Convert.ToDouble(split[0]);
        ret.y = (float)System.Convert.ToDouble(split[1]);
        ret.z = (float)System.Convert.ToDouble(split[2]);
        ret.w = (float)System.Convert.ToDouble(split[3]);

        return ret;
    }
#endregion
}
