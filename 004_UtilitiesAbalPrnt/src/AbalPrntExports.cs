/*
 * Offers handle-based static functions to create, fill and print template documents. A handle is
 * an index into a shared list of AbalPrnt objects. prnInitialize sets the template folder,
 * prnCreateDocument loads a template and returns a handle, prnSetText fills fields, prnDoPrint
 * prints and clears the values, and prnCloseDocument frees the slot. Several of the functions only
 * return 1.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Utilities.AbalPrnt
{
    public static class AbalPrntExports
    {
        /// <summary>
        /// Slots set to null by prnCloseDocument are reused by the next prnCreateDocument. With
        /// handles 0, 1 and 2 open and 1 closed, the next handle is 1.
        /// </summary>
        private static readonly List<AbalPrnt> Documents = new List<AbalPrnt>();

        private static string TemplatePath = null;

        static public short prnSetLogLevel(short level)
        {
            return 1;
        }
        static public short prnStartLog()
        {
            return 1;
        }
        static public short prnSetLogFile(string filename)
        {
            return 1;
        }

        static public short prnInitialize(string templatePath)
        {
            // Must be called before prnCreateDocument; without it, building the path fails and
            // creation returns -1.
            TemplatePath = templatePath;
            return 1;
        }

        static public short prnCreateDocument(string template, string title)
        {
            string xml = string.Empty;
            try
            {
                // The template is read from TemplatePath/<template>.xml. If reading fails, -1 is
                // returned.
                xml = File.ReadAllText(Path.Combine(TemplatePath, template) + ".xml");
            }
            catch
            {
                // -1 is never a valid handle, so this failure value can be told apart from a real
                // handle.
                return -1;
            }

            short doc = -1;
            for( int i=0; i < Documents.Count; i++ )
            {
                if( Documents[i] == null )
                {
                    doc = (short) i;
                    Documents[i] = new AbalPrnt(xml);
                    break;
                }
            }
            if (doc < 0)
            {
                Documents.Add(new AbalPrnt(xml));
                doc = (short)(Documents.Count - 1);
            }
            Documents[doc].Values.Clear();

            return doc;
        }

        static public short prnCloseDocument(short doc)
        {
            // The handle must come from prnCreateDocument. An out-of-range index throws, and a
            // call with a closed handle reaches a null entry.
            Documents[doc] = null;
            return 1;
        }

        static public short prnDoPrint(short doc)
        {
            // Always shows the printer dialog. Values are cleared afterwards even if the dialog
            // was cancelled, so the texts must be set again before the next print.
            Documents[doc].Print(true, null);
            Documents[doc].Values.Clear();
            return 1;
        }

        static public short prnSetBackground(short doc, string filename)
        {
            return 1;
        }

        static public short prnSetTextPos(short doc, short x, short y, string a, string b)
        {
            return 1;
        }

        static public short prnSetText(short doc, string key, string value)
        {
            // Inserts the key or overwrites its value, the same way AbalPrnt.SetValue does.
            if (Documents[doc].Values.ContainsKey(key))
            {
                Documents[doc].Values[key] = value;
            }
            else
            {
                Documents[doc].Values.Add(key, value);
            }
            return 1;
        }

    }
}
