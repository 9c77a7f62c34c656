/*
 * Holds masonry thickness, width and height and converts them to and from JSON through
 * DataContractJsonSerializer. The keys are M_THICK, which is required, and M_WIDTH and M_HEIGHT,
 * which are optional. Serialization and deserialization work the same way as in MxTBeam.
 */
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Brinofen
{
    [DataContract]
    public class MxTMasonry
    {
        [DataMember(Name = "M_THICK", IsRequired = true)]
        public double Thickness { get; private set; }
        [DataMember(Name = "M_WIDTH", IsRequired = false)]
        public double Width { get; private set; }
        [DataMember(Name = "M_HEIGHT", IsRequired = false)]
        public double Height { get; private set; }
        public MxTMasonry(double dThickness, double dWidth, double dHeight)
        {
            Thickness = dThickness;
            Width = dWidth;
            Height = dHeight;
        }

        /// <summary>
        /// The stream is rewound after writing so the reader returns the whole JSON text.
        /// </summary>
        public string GetSerializedValue()
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(MxTMasonry));
            MemoryStream mStream = new MemoryStream();
            serializer.WriteObject(mStream, this);
            mStream.Position = 0;
            StreamReader sr = new StreamReader(mStream);
            return sr.ReadToEnd();
        }

        /// <summary>
        /// An exact empty string gives an all-zero object. A missing M_THICK in real input makes
        /// ReadObject throw.
        /// </summary>
        public static MxTMasonry DeserializeValue(string json)
        {
            if (json == string.Empty)
                return new MxTMasonry(0, 0, 0);

            using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(MxTMasonry));
                return (MxTMasonry)serializer.ReadObject(ms);
            }
        }
    }
}
