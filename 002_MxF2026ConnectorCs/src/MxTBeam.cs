/*
 * Holds a beam's length, section and material and converts it to and from JSON with
 * DataContractJsonSerializer. The JSON keys are SYS_LENGTH, SECTION and MATERIAL.
 * GetSerializedValue and DeserializeValue are the two directions of that round trip.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Brinofen
{
    [DataContract]
    public class MxTBeam
    {
        /// <summary>
        /// Optional in JSON, so a payload without SYS_LENGTH deserializes with Length 0. SECTION
        /// and MATERIAL are required, and their absence makes ReadObject throw a
        /// SerializationException.
        /// </summary>
        [DataMember(Name = "SYS_LENGTH", IsRequired = false)]
        public double Length { get; private set; }

        [DataMember(Name = "SECTION", IsRequired = true)]
        public string Section { get; private set; }

        [DataMember(Name = "MATERIAL", IsRequired = true)]
        public string Material { get; private set; }

        public MxTBeam(double dLength, string strSection, string strMaterial)
        {
            Length = dLength;
            Section = strSection;
            Material = strMaterial;
        }

        public void UpdateSection(string strSection)
        {
            Section = strSection;
        }

        public void UpdateMaterial(string strMaterial)
        {
            Material = strMaterial;
        }

        /// <summary>
        /// Rewinding to position 0 is needed, because WriteObject leaves the stream at its end and
        /// ReadToEnd would otherwise return an empty string.
        /// </summary>
        public string GetSerializedValue()
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(MxTBeam));
            MemoryStream mStream = new MemoryStream();
            serializer.WriteObject(mStream, this);
            mStream.Position = 0;
            StreamReader sr = new StreamReader(mStream);
            return sr.ReadToEnd();
        }

        /// <summary>
        /// Only an exact empty string yields a blank beam. A null argument fails the == check and
        /// goes on to the serializer. The text is encoded as UTF-16 bytes, which the JSON reader
        /// detects on its own.
        /// </summary>
        public static MxTBeam DeserializeValue(string json)
        {
            if (json == string.Empty)
                return new MxTBeam(0, String.Empty, String.Empty);

            using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(MxTBeam));
                return (MxTBeam)serializer.ReadObject(ms);
            }
        }
    }
}
