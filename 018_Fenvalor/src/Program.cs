using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Fenvalor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The line items to quote come from the file named on the command line (a serialized
            // List<JalrelixOrderLineItemData>); without one the dialog opens with none.
            List<JalrelixOrderLineItemData> orderLineItems = new List<JalrelixOrderLineItemData>();
            if (args.Length > 0)
                using (FileStream stream = File.OpenRead(args[0]))
                    orderLineItems = (List<JalrelixOrderLineItemData>)new XmlSerializer(typeof(List<JalrelixOrderLineItemData>)).Deserialize(stream);

            new JalrelixDirectLink(orderLineItems);
        }
    }
}
