using System.Xml;

namespace telledorLib {
    /// <summary>
    /// Reads the text of element path/name from an XML document, parsed, or the fallback when the
    /// element is missing or its text doesn't parse.
    /// </summary>
    public static class HelperLibs {
        public static int TryXMLNodeInt(XmlDocument doc, string path, string name, int fallback) {
            int value;
            return int.TryParse(NodeText(doc, path, name), out value) ? value : fallback;
        }

        public static bool TryXMLNodeBool(XmlDocument doc, string path, string name, bool fallback) {
            bool value;
            return bool.TryParse(NodeText(doc, path, name), out value) ? value : fallback;
        }

        public static string TryXMLNodeString(XmlDocument doc, string path, string name, string fallback) {
            return NodeText(doc, path, name) ?? fallback;
        }

        private static string NodeText(XmlDocument doc, string path, string name) {
            XmlNode node = doc.SelectSingleNode(path + "/" + name);
            return (node == null) ? null : node.InnerText.Trim();
        }
    }
}
