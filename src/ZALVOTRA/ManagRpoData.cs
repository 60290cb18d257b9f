/*
 * Keeps an in-memory list of measured/programmed float pairs and moves it to and from XML files
 * with XmlSerializer. AddPoint appends in call order, with no sorting or duplicate check.
 * LoadRpoData only returns the file's list; to make it current the caller passes it to SetList.
 * The parameterless StoreRpoData writes whatever list is current.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ZALVOTRA
{
    public class RpoData
    {
        public float measured;
        public float programmed;
        public RpoData(float meas,float prog)
        {
            measured = meas;
            programmed = prog;
        }
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild points when reading
        /// a file.
        /// </summary>
        public RpoData()
        {
        }
    }
    class ManagRpoData
    {
       public List<RpoData> lst_rpo;
        public ManagRpoData()
        {
            lst_rpo = new List<RpoData>();
        }
        public List<RpoData> GetList()
        {
            return lst_rpo;
        }
        public void SetList(List<RpoData> list_new)
        {
            // Clear empties the old list object, so a list obtained earlier from GetList is
            // emptied too; the same list given back is kept.
            if (list_new != lst_rpo)
                lst_rpo.Clear();
            lst_rpo = list_new;
        }
        public void AddPoint(float meas, float prog)
        {
            RpoData rpt = new RpoData(meas, prog);
           
            lst_rpo.Add(rpt);
          
        }
        public List<RpoData> LoadRpoData(string filename)
        {
            
            XmlSerializer serializer = new XmlSerializer(lst_rpo.GetType());

            using (StreamReader reader = new StreamReader(filename))
            {
                // Returns a new list and leaves lst_rpo as it was.
                return (List<RpoData>)serializer.Deserialize(reader.BaseStream);
            }
        }
        /// <summary>
        /// The serializer is built from the current list's type, List&lt;RpoData&gt;. The file is
        /// created or overwritten, not appended to.
        /// </summary>
        public void StoreRpoData(string filename, List<RpoData> lst_rpo_in)
        {
            XmlSerializer serializer = new XmlSerializer(lst_rpo.GetType());

            using (StreamWriter writer = new StreamWriter(filename))
            {
                serializer.Serialize(writer.BaseStream, lst_rpo_in);
            }
        }

        public void StoreRpoData(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(lst_rpo.GetType());

            using (StreamWriter writer = new StreamWriter(filename))
            {
                serializer.Serialize(writer.BaseStream, lst_rpo);
            }
        }
    }
}
