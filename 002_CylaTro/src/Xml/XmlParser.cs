/*
 * Loads an XML file into memory and reads and changes element text and attributes addressed by
 * XPath. It also adds and removes elements and writes the document back to the same path with
 * Save. Unlike SeekableXmlParser it logs nothing: apart from loading, failures surface as
 * exceptions from the XPath and XML classes. Most methods expect xPath to match a node and use the
 * lookup result directly. MoveToAttribute is also used by SeekableXmlParser to create missing
 * attributes before setting them.
 */
using System;
using System.Xml;
using System.Xml.XPath;

using CylaTro.Exception;

namespace CylaTro.Xml
{
    /// <summary>
    /// Xmlパーサー
    /// </summary>
    public class XmlParser : IDisposable
    {
        private XmlDocument xmlDocument;
        private string path;

        /// <summary>
        /// Xmlパーサ―を生成する
        /// </summary>
        /// <param name="path">Xmlファイルのパス</param>
        public XmlParser(string path)
        {
            try
            {
                this.path = path;

                xmlDocument = new XmlDocument();
                // As in SeekableXmlParser, external resources such as a DTD are not fetched.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(path);
            }
            catch (System.Exception e)
            {
                // A load failure, such as a missing file or malformed XML, is rethrown as an ERROR
                // with code XmlParser_001 and the original as inner exception; the path is not
                // part of the message.
                ExceptionInformation exception = new ExceptionInformation(ExceptionInformation.ERROR, "XmlParser_001", "Xmlドキュメントの読み込み失敗", e);
                throw exception;
            }
        }

        #region プロパティの取得
        /// <summary>
        /// xPathで指定されたノードのテキストを取得する
        /// </summary>
        /// <param name="xPath">取得したい要素を指すxPath</param>
        /// <returns>要素の内容テキスト</returns>
        public string GetNodeText(string xPath)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            // An element's Value is the concatenated text of all its descendant text nodes, so
            // <a>x<b>y</b></a> gives "xy".
            return navigator.Value;
        }

        private XPathNavigator GetXPathNavigator(string xPath)
        {
            XPathNavigator navigator = xmlDocument.CreateNavigator();
            // Returns the first match in document order, or null when none matches; among the
            // callers, only the array overload of SetNodeAttribute checks for null.
            return navigator.SelectSingleNode(xPath);
        }

        /// <summary>
        /// xPathで指定された要素の属性を取得する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <returns>属性の値</returns>
        public string GetNodeAttribute(string xPath, string attribute)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            // An absent attribute yields an empty string, not null.
            return navigator.GetAttribute(attribute, string.Empty);
        }

        /// <summary>
        /// xPathで指定された要素の属性を取得する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <returns>属性の値</returns>
        public int GetNodeAttributeInt(string xPath ,string attribute)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            string attributeString = navigator.GetAttribute(attribute, string.Empty);
            // int.Parse throws FormatException for an empty or non-numeric value and
            // OverflowException beyond the int range, so a missing attribute throws too.
            return int.Parse(attributeString);
        }

        /// <summary>
        /// xPathで指定された要素の属性を取得する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <returns>属性の値</returns>
        public bool GetNodeAttributeBool(string xPath, string attribute)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            string attributeString = navigator.GetAttribute(attribute, string.Empty);
            // Only the exact lowercase "true" counts as true; "True", "1" or a missing attribute
            // all give false.
            if (attributeString == "true")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region プロパティの設定
        /// <summary>
        /// xPathで指定された要素のテキストを設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="value">テキストに設定する値</param>
        /// <returns></returns>
        public void SetNodeText(string xPath, string value)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            // SetValue on an element replaces all its children with a single text node holding
            // value.
            navigator.SetValue(value);
        }

        /// <summary>
        /// xPathで指定された要素の属性を設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <param name="value">属性に設定する値</param>
        /// <returns></returns>
        public void SetNodeAttribute(string xPath, string attribute, string value)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            MoveToAttribute(navigator, attribute);
            navigator.SetValue(value);
        }

        /// <summary>
        /// xPathで指定された要素の属性を設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <param name="value">属性に設定する値</param>
        /// <returns></returns>
        public void SetNodeAttribute(string xPath, bool apend,string[] attributes ,string[] values)
        {
            // If the element exists, each attributes[i] is set to values[i] and created if
            // missing; values must be at least as long as attributes. If the element is absent and
            // apend is true, xPath is split at its last '/' into a parent path and a tag name, and
            // the element is added with those attributes. For example, "/config/window" gives
            // parent "/config" and name "window". An xPath without '/' makes Substring throw. With
            // apend false nothing is changed.
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            if (navigator != null)
            {
                for (int i = 0; i < attributes.Length; i++)
                {
                    MoveToAttribute(navigator, attributes[i]);
                    navigator.SetValue(values[i]);
                    // Returns from the attribute to its element, so the next MoveToAttribute
                    // starts from the element again.
                    navigator.MoveToParent();
                }
            }
            else
            {
                if (apend)
                {
                    int index = xPath.LastIndexOf('/');
                    this.AddChild(xPath.Substring(0, index), xPath.Substring(index + 1), attributes, values);
                }
            }
        }

        /// <summary>
        /// xPathで指定された要素の属性を設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <param name="value">属性に設定する値</param>
        /// <returns></returns>
        public void SetNodeAttributeInt(string xPath, string attribute, int value)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            MoveToAttribute(navigator, attribute);
            navigator.SetValue(value.ToString());
        }

        /// <summary>
        /// xPathで指定された要素の属性を設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <param name="value">属性に設定する値</param>
        /// <returns></returns>
        public void SetNodeAttributeBool(string xPath, string attribute, bool value)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            MoveToAttribute(navigator, attribute);
            if (value)
            {
                // Writes the same lowercase strings that GetNodeAttributeBool recognises.
                navigator.SetValue("true");
            }
            else
            {
                navigator.SetValue("false");
            }
        }

        /// <summary>
        /// ナビゲータを要素の属性に移動する。要素がその属性を持たなければ作成する
        /// </summary>
        /// <param name="navigator">要素を指すナビゲータ</param>
        /// <param name="attribute">属性の名前</param>
        internal static void MoveToAttribute(XPathNavigator navigator, string attribute)
        {
            // XPathNavigator.MoveToAttribute leaves the navigator on the element when the
            // attribute is missing. CreateAttribute then adds the attribute with an empty value
            // without moving, so the second MoveToAttribute is what lands on the new attribute. On
            // return the navigator is on the attribute, and callers that need the element again
            // call MoveToParent.
            if (!navigator.MoveToAttribute(attribute, string.Empty))
            {
                navigator.CreateAttribute(string.Empty, attribute, string.Empty, string.Empty);
                navigator.MoveToAttribute(attribute, string.Empty);
            }
        }
        #endregion

        #region ノードの削除
        /// <summary>
        /// 指定された要素を削除する
        /// </summary>
        /// <param name="xPath">要素を指し示すAPath</param>
        /// <returns></returns>
        public void RemoveNode(string xPath)
        {
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            // Removes the element together with its whole subtree.
            navigator.DeleteSelf();
        }
        #endregion

        #region ノードの追加
        /// <summary>
        /// xPathで指定された要素に子要素を追加する
        /// </summary>
        /// <param name="xPath">親要素を指し示すxPath</param>
        /// <param name="newNodeName">追加する要素のタグ名</param>
        /// <param name="attributes">属性の名前</param>
        /// <param name="values">属性に設定する値</param>
        /// <returns>0</returns>
        public int AddChild(string xPath, string newNodeName, string[] attributes, string[] values)
        {
            // Appends the new element as the last child of the first match for xPath. The element
            // enters the document when the writer is disposed at the end of the using block. The
            // method always returns 0.
            XPathNavigator navigator = this.GetXPathNavigator(xPath);
            using (XmlWriter writer = navigator.AppendChild())
            {
                writer.WriteStartElement(newNodeName);
                for (int i = 0; i < attributes.Length; i++)
                {
                    writer.WriteAttributeString(attributes[i], values[i]);
                }
                writer.WriteEndElement();
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// 行った変更命令をXmlファイルに反映する
        /// </summary>
        public void Save()
        {
            // Overwrites the loaded file with the in-memory document; until then changes exist
            // only in memory.
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Only clears fields; later calls fail because xmlDocument is null.
        /// </summary>
        public void Dispose()
        {
            xmlDocument = null;
            path = null;
        }
    }
}
