/*
 * Parses XML text with XmlDocument and mirrors it as a tree of Xml nodes. Children are keyed by
 * element name, with a number added to repeated names, and attributes are kept as ValueBase
 * values; each child links back to its parent. When parsing fails, Success is false and Name holds
 * the raw text.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using Object = UnityEngine.Object;

namespace Meltenix.Transcoding
{
    public class Xml
    {
        public string Name;
        public XmlNode Node;
        Xml _Pev;
        public Dictionary<string, Xml> Next;
        public Dictionary<string, ValueBase> Attributes;
        public bool Success = true;

        public Xml Pev
        {
            get
            {
                return _Pev;
            }
        }

        /// <summary>
        /// If the document ends up with no nodes the constructor stops early, leaving Node, Next
        /// and Attributes null.
        /// </summary>
        public Xml(string data)
        {
            XmlDocument xDoc = new XmlDocument();
            try
            {
                xDoc.LoadXml(data);
            }
            catch
            {
                Name = data;
                Success = false;
            }
            if (xDoc.ChildNodes.Count == 0)
            {
                return;
            }

            // The last top-level node is taken, so an XML declaration or comment before the root
            // element is skipped: "<?xml version=\"1.0\"?><a/>" yields node "a".
            Node = xDoc.ChildNodes[xDoc.ChildNodes.Count - 1];
            Name = Node.Name;
            Next = CreateNextData(Node.ChildNodes);
            Attributes = CreateAttributesData(Node.Attributes);
        }
        public Xml(XmlNode data, Xml p)
        {
            Name = data.Name;
            Node = data;
            _Pev = p;
            Next = CreateNextData(data.ChildNodes);
            Attributes = CreateAttributesData(Node.Attributes);
        }

        /// <summary>
        /// A missing child name returns null instead of throwing.
        /// </summary>
        public Xml this[string index]
        {
            get
            {
                if (Next.ContainsKey(index))
                {
                    return Next[index];
                }
                return null;
            }
        }

        /// <summary>
        /// XmlNode.Attributes is null for non-element nodes such as text, so those nodes get a null
        /// map rather than an empty one.
        /// </summary>
        private Dictionary<string, ValueBase> CreateAttributesData(XmlAttributeCollection list)
        {
            if (list == null)
            {
                return null;
            }
            Dictionary<string, ValueBase> Att = new Dictionary<string, ValueBase>();
            foreach (XmlAttribute item in list)
            {
                // InnerXml is the attribute's value text, converted to ValueBase by the implicit
                // string operator.
                Att[item.Name] = item.InnerXml;
            }
            return Att;
        }

        /// <summary>
        /// Repeated names are numbered from the second one: three "item" children are keyed "item",
        /// "item1" and "item2". Text nodes are included too, under their node name "#text".
        /// </summary>
        private Dictionary<string, Xml> CreateNextData(XmlNodeList list)
        {
            Dictionary<string, Xml> Next = new Dictionary<string, Xml>();
            Dictionary<string, int> SameNameIndex = new Dictionary<string, int>();
            foreach (XmlNode node in list)
            {
                string name = node.Name;
                if (SameNameIndex.ContainsKey(node.Name))
                {
                    SameNameIndex[node.Name]++;
                    name += SameNameIndex[node.Name];
                }
                else
                {
                    SameNameIndex[node.Name] = 0;
                }

                Next[name] = new Xml(node, this);
            }

            return Next;
        }


        public IEnumerator GetEnumerator()
        {
            return Next.Values.GetEnumerator();
        }

        /// <summary>
        /// For an element this is its inner markup, which for a leaf is its text; when parsing
        /// failed it is the raw input kept in Name.
        /// </summary>
        public override string ToString()
        {
            if (Node != null)
            {
                return Node.InnerXml;
            }
            return Name;
        }


        public static implicit operator string(Xml a)
        {
            return a.ToString();
        }

        public static implicit operator Xml(string a)
        {
            return new Xml(a);
        }
    }
}
