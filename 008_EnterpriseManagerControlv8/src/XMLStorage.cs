using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using System.Xml.Linq;

namespace EnterpriseManagerControl.v8
{
    class XMLStorage
    {
        public void StorageTreeView(TreeView in_tree)
        {
            //Create a File for storing the Tree Data
            XmlTextWriter xr = new XmlTextWriter(@"C:\temp\SavedTree.xml", System.Text.Encoding.UTF8);
            try
            {

            // Using the XmlTextWriter for writing file
            xr.Formatting = Formatting.Indented;  // This would align all savings properly
            xr.WriteStartDocument();        //Like <?xml Version="1.0 encoding="utf-8" ?> 
            xr.WriteStartElement(in_tree.Text);   //Like <Tree>  // each newly created node is child node of Tree element

            // The function TreeNode2Xml loop for each child node to traverse the Attributes and child nodes
            TreeNode2Xml(in_tree.Nodes, xr);
            xr.WriteEndElement();
            }
            finally
            {
                //Closing the file
                xr.Close();
            }
        }

        void TreeNode2Xml(TreeNodeCollection tnc, XmlTextWriter xr)
        {
            foreach (TreeNode LN in tnc)
            {
                // This is the node Element so it will be like this <NodeNmae>
                xr.WriteStartElement(LN.Text);
                if(LN.Tag!=null)
                {
                    List<XAttribute> _tag = LN.Tag as List<XAttribute>;
                    foreach(XAttribute attri in _tag)
                    {
                       xr.WriteAttributeString(attri.Name.ToString(),attri.Value.ToString()); 
                    }
                }
                //Writing Node Value
                xr.WriteString(LN.Text);
                TreeNode2Xml(LN.Nodes, xr);
                //Closing ELEMENT TAG
                xr.WriteEndElement();
            }
            
        }

    }
}
