/*
 * Reads and writes an McyPackage as an XML file. Load reuses the serializer built once here, while
 * Save creates a new one on each call. Both methods return true when they fail and false when they
 * succeed.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using LanreNex.Models.Entities;
using PartSrvc.Models.Entities;

namespace ExportToVALNOREN_DALLELIN
{
    class XmlProvider
    {
        private XmlSerializer xmlSer;

        public XmlProvider()
        {
            // The extra type lets the serializer handle XmlTask objects that appear where
            // McyPackage declares a more general type.
            Type[] extra = { typeof(PartSrvc.Models.Entities.XmlTask) };
            xmlSer = new XmlSerializer(typeof(McyPackage), extra);
        }

        public bool Load(ref McyPackage package, string _path)
        {
            bool error = false;

            try
            {
                using (StreamReader sr = new StreamReader(_path))
                {
                    package = xmlSer.Deserialize(sr) as McyPackage;
                }
            }
            catch (InvalidOperationException)
            {
                // Only XML format errors are caught here. A missing or unreadable file throws out
                // of Load.
                error = true;
            }

            return error;
        }

        public bool Save(ref McyPackage package, string _path)
        {
            bool error = false;

            try
            {
                // Passing false overwrites any existing file instead of appending to it.
                StreamWriter sw = new StreamWriter(_path, false);
                XmlSerializer xml = new XmlSerializer(typeof(McyPackage));

                xml.Serialize(sw, package);

                sw.Close();
                sw.Dispose();
            }
            catch (Exception)
            {
                error = true;
            }

            return error;
        }
    }
}
