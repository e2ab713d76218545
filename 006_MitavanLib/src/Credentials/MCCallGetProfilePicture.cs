/*
 * Requests "GetProfilePicture" for one user id and decodes the base64 "image" member of the
 * response into a Bitmap, which is also saved to a new temporary file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials
{
    class MCCallGetProfilePicture : MCWebServiceRequest
    {
        public Bitmap image;
        public string imagepath;
        public MCCallGetProfilePicture(int uid) : base("GetProfilePicture")
        {
            addParam("uid", uid.ToString());
        }


        public bool afterResponseLoaded()
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(MethodResponse));
            using (StringReader reader = new StringReader(this.ResponseXml))
            {
                MethodResponse response = (MethodResponse)serializer.Deserialize(reader);
                foreach (Param param in response.Params)
                {
                    foreach (Member member in param.Value.Struct.Members)
                    {
                        if (member.Name == "image")
                        {
                            byte[] imageBytes = Convert.FromBase64String(member.Value.Base64Value);
                            // The MemoryStream is left undisposed; GDI+ needs a bitmap's source
                            // stream to stay open while the bitmap is in use.
                            this.image = new Bitmap(new MemoryStream(imageBytes));
                            // GetTempFileName creates an empty file, which Save then overwrites.
                            // If several "image" members arrive, the last one wins and each one
                            // leaves its own temp file.
                            this.imagepath = Path.GetTempFileName();
                            this.image.Save(this.imagepath);
                        }
                    }
                }
            }
            return true;
        }
    }
}
