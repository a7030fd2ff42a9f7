/*
 * Loads an XML file into memory and reads, sets, adds and removes elements and attributes
 * addressed by XPath. All changes stay in memory until Save writes them back to the loaded path.
 * Only loading throws; the other operations return false on failure and write an ERROR entry
 * through ExceptionLogWriter to the error log given at construction, with a distinct message code
 * per failure point. Lookups go through GetXPathNavigator, which logs its own failure, so a
 * missing node in a setter or Append produces two log entries: one from the lookup and one from
 * the calling method. Attribute creation is shared with XmlParser through its MoveToAttribute.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;

using CylaTro.Exception;

namespace CylaTro.Xml
{
    /// <summary>
    /// ファイルシーク型Xmlパーサー
    /// </summary>
    public class SeekableXmlParser : IDisposable
    {
        /// <summary>
        /// Document being edited; each Load replaces it and Save writes it back.
        /// </summary>
        private XmlDocument xmlDocument;
        private string path;

        /// <summary>
        /// Path of the error log file and whether entries are appended to it; both are passed to
        /// every ExceptionLogWriter created for a failure.
        /// </summary>
        private string errLog;
        private bool errLogAppend;

        /// <summary>
        /// ファイルシーク型Xmlパーサ―を生成する
        /// </summary>
        /// <param name="path">Xmlファイルのパス</param>
        /// <param name="errLog">エラーログ</param>
        /// <param name="errLogAppend">ログ編集継続</param>
        public SeekableXmlParser(string path, string errLog, bool errLogAppend)
        {
            // Load throws rather than logging, so it does not need errLog, which is set only
            // afterwards.
            Load(path);
            this.errLog = errLog;
            this.errLogAppend = errLogAppend;
        }

        /// <summary>
        /// Can be called again to replace the document, after which Save writes to the new path.
        /// </summary>
        public void Load(string path)
        {
            try
            {
                this.path = path;

                xmlDocument = new XmlDocument();
                // With no resolver, external resources referenced by the file, such as a DTD, are
                // not fetched while loading.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(path);
            }
            catch (System.Exception e)
            {
                StringBuilder message = new StringBuilder("ＸＭＬファイルのLoadで例外発生");
                message.Append(" xPath => " + path);
                // The original exception is kept as the inner exception, so a dialog or log entry
                // for this exception also shows its stack trace.
                ExceptionInformation exception = new ExceptionInformation(ExceptionInformation.ERROR, "SeekableXmlParser_001", message.ToString(), e);
                throw exception;
            }
        }

        /// <summary>
        /// 指定したxPathのノードを操作するナビゲータを取得する。
        /// </summary>
        /// <param name="xPath">ナビゲータが指すノードのxPath</param>
        /// <returns>操作対象ノードを指しているナビゲータ</returns>
        private bool GetXPathNavigator(string xPath, out XPathNavigator navigator)
        {
            // Returns true with navigator on the first node matching xPath. It logs and returns
            // false in three cases: nothing matches (_002), selection throws, for example on a
            // malformed XPath (_003), or no navigator is created (_004). On a false return the out
            // value is not a usable result.
            navigator = xmlDocument.CreateNavigator();
            if (navigator != null)
            {
                try
                {
                    // SelectSingleNode returns a new navigator on the first match in document
                    // order, or null when there is none.
                    navigator = navigator.SelectSingleNode(xPath);
                    if (navigator != null)
                    {
                        return true;
                    }
                    else
                    {
                        WriteErrorLog("SeekableXmlParser_002", "XPathNavigatorのノード選択で失敗  xPath => " + xPath, null);
                        return false;
                    }
                }
                catch (System.Exception e)
                {
                    WriteErrorLog("SeekableXmlParser_003", "XPathNavigatorのノード選択で失敗  xPath => " + xPath, e);
                    return false;
                }
            }
            else
            {
                WriteErrorLog("SeekableXmlParser_004", "XPathNavigatorの生成で失敗  xPath => " + xPath, null);
                return false;
            }
        }

        /// <summary>
        /// Always logs at ERROR level; a given exception is wrapped as the inner exception, so the
        /// log line ends with its stack trace. If writing the log itself throws, that exception's
        /// message goes to the console and false is returned, so a logging failure never reaches
        /// the caller.
        /// </summary>
        private bool WriteErrorLog(string messageCode, string message, System.Exception exception)
        {
            try
            {
                ExceptionInformation exceptionInformation;
                if (exception == null)
                {
                    exceptionInformation = new ExceptionInformation(ExceptionInformation.ERROR, messageCode, message);
                }
                else
                {
                    exceptionInformation = new ExceptionInformation(ExceptionInformation.ERROR, messageCode, message, exception);
                }
                // A new writer is made for each entry; it opens and closes the file inside Write,
                // and the using block only clears its fields afterwards.
                using (ExceptionLogWriter writer = new ExceptionLogWriter(exceptionInformation, this.errLog, this.errLogAppend))
                {
                    writer.Write();
                }
                return true;
            }
            catch (System.Exception e)
            {
                System.Console.Out.WriteLine(e.Message);
                return false;
            }
        }

        #region プロパティの値の取得
        /// <summary>
        /// Returns true whenever the node exists, even if the attribute is missing, in which case
        /// value is an empty string. Only a failed lookup returns false, with value set to "".
        /// </summary>
        public bool GetNodeAttributeString(string xPath, string attribute, out string value)
        {
            XPathNavigator navigator;
            bool hr = GetXPathNavigator(xPath, out navigator);
            if (hr)
            {
                value = navigator.GetAttribute(attribute, string.Empty);
                return true;
            }
            else
            {
                value = "";
                return false;
            }
        }

        /// <summary>
        /// Returns true with the parsed number only for a non-empty attribute that int.Parse
        /// accepts; every other path returns false with value left at int.MinValue. For example
        /// "42" gives 42. An empty value logs _006. "abc" or "99999999999" makes int.Parse throw
        /// and logs _007. A missing node logs _008.
        /// </summary>
        public bool GetNodeAttributeInt(string xPath, string attribute, out int value)
        {
            value = int.MinValue;
            string valueString;
            bool hr = GetNodeAttributeString(xPath, attribute, out valueString);
            if (hr)
            {
                try
                {
                    // A missing attribute comes back as an empty string, so this check separates
                    // it from a parse failure.
                    if (valueString != string.Empty && valueString != null)
                    {
                        value = int.Parse(valueString);
                        return true;
                    }
                    string message = CreateErrorMessage("xPathで指定された要素の属性をintで取得するが失敗", xPath, attribute);
                    WriteErrorLog("SeekableXmlParser_006", message ,null);
                    return false;
                }
                catch (System.Exception e)
                {
                    string message = CreateErrorMessage("xPathで指定された要素の属性をintで取得するが失敗", xPath, attribute);
                    WriteErrorLog("SeekableXmlParser_007", message,e);
                    return false;
                }
            }
            else
            {
                string message = CreateErrorMessage("xPathで指定された要素の属性をintで取得するが失敗", xPath, attribute);
                WriteErrorLog("SeekableXmlParser_008", message,null);
                return false;
            }
        }

        /// <summary>
        /// Builds text such as "... xPath =&gt; /a/b attribute =&gt; id".
        /// </summary>
        private string CreateErrorMessage(string message, string xPath, string attribute)
        {
            StringBuilder str = new StringBuilder(message);
            str.Append(" xPath => " + xPath);
            str.Append(" attribute => " + attribute);
            return str.ToString();
        }
        #endregion

        #region プロパティの設定
        /// <summary>
        /// xPathで指定された要素の属性を設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attributes">属性の名前</param>
        /// <param name="values">属性に設定する値</param>
        /// <returns></returns>
        public bool SetNodeAttributeString(string xPath, string[] attributes, string[] values)
        {
            // Sets each attributes[i] to values[i] on the node at xPath. It stops at the first
            // failure and returns false, leaving the pairs already set changed in memory. Arrays
            // of different lengths change nothing and log _009 with both lists.
            if (attributes.Length == values.Length)
            {
                for (int i = 0; i < attributes.Length; i++)
                {
                    // Each pair goes through the single-attribute overload, which resolves xPath
                    // again and logs its own failure.
                    bool hr = SetNodeAttributeString(xPath, attributes[i], values[i]);
                    if (!hr) return false;
                }
                return true;
            }
            else
            {
                string message = CreateErrorMessage("attributesとvaluesのコレクション数が違う", xPath, attributes, values);
                WriteErrorLog("SeekableXmlParser_009", message,null);
                return false;
            }
        }

        /// <summary>
        /// For attributes {"x","y"} and values {"1","2"} this appends " attributes count =&gt; 2
        /// attributes =&gt; x; y;  values count =&gt; 2 values =&gt; 1; 2; " after the xPath part.
        /// </summary>
        private string CreateErrorMessage(string message, string xPath, string[] attributes, string[] values)
        {
            StringBuilder str = new StringBuilder(message);
            str.Append(" xPath => " + xPath);
            str.Append(" attributes count => " + attributes.Length);
            str.Append(" attributes => ");
            foreach (string attribute in attributes)
            {
                str.Append(attribute + "; ");
            }
            str.Append(" values count => " + values.Length);
            str.Append(" values => ");
            foreach (string value in values)
            {
                str.Append(value + "; ");
            }
            return str.ToString();
        }

        /// <summary>
        /// xPathで指定された要素の属性を設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attributes">属性の名前</param>
        /// <param name="values">属性に設定する値</param>
        /// <returns></returns>
        public bool SetNodeAttributeInt(string xPath, string[] attributes, int[] values)
        {
            // Works like the string-array overload, with each int converted by ToString before it
            // is set; a length mismatch logs _010.
            if (attributes.Length == values.Length)
            {
                for (int i = 0; i < attributes.Length; i++)
                {
                    bool hr = SetNodeAttributeString(xPath, attributes[i], values[i].ToString());
                    if (!hr) return false;
                }
                return true;
            }
            else
            {
                string message = CreateErrorMessage("attributesとvaluesのコレクション数が違う", xPath, attributes,values);
                WriteErrorLog("SeekableXmlParser_010", message, null);
                return false;
            }
        }

        /// <summary>
        /// Same layout as the string-array overload, with the numbers written by ToString.
        /// </summary>
        private string CreateErrorMessage(string message, string xPath, string[] attributes, int[] values)
        {
            StringBuilder str = new StringBuilder(message);
            str.Append(" xPath => " + xPath);
            str.Append(" attributes count => " + attributes.Length);
            str.Append(" attributes => ");
            foreach (string attribute in attributes)
            {
                str.Append(attribute + "; ");
            }
            str.Append(" values count => " + values.Length);
            str.Append(" values => ");
            foreach (int value in values)
            {
                str.Append(value.ToString() + "; ");
            }
            return str.ToString();
        }

        /// <summary>
        /// Xml要素の属性を設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <param name="value">属性に設定する値</param>
        /// <returns></returns>
        public bool SetNodeAttributeString(string xPath, string attribute, string value)
        {
            // Sets one attribute on the first node matching xPath, first creating it with an empty
            // value when the element lacks it. A missing node logs _011 besides the lookup's own
            // entry, and an exception while setting logs _012.
            XPathNavigator navigator;
            bool hr;
            try
            {
                hr = GetXPathNavigator(xPath, out navigator);
                if (hr)
                {
                    // Moves this navigator from the element onto the attribute, so SetValue writes
                    // the attribute's value rather than replacing the element's content.
                    XmlParser.MoveToAttribute(navigator, attribute);
                    navigator.SetValue(value);
                    return true;
                }
                else
                {
                    string message = CreateErrorMessage("属性の設定で例外発生", xPath, attribute, value);
                    WriteErrorLog("SeekableXmlParser_011", message,null);
                    return false;
                }
            }
            catch (System.Exception e)
            {
                string message = CreateErrorMessage("属性の設定で例外発生", xPath, attribute, value);
                WriteErrorLog("SeekableXmlParser_012", message ,e);
                return false;
            }
        }

        /// <summary>
        /// Xml要素の属性を設定する
        /// </summary>
        /// <param name="xPath">要素を指し示すxPath</param>
        /// <param name="attribute">属性の名前</param>
        /// <param name="value">整数</param>
        /// <returns></returns>
        public bool SetNodeAttributeInt(string xPath, string attribute, int value)
        {
            // Same as the string overload, with value converted by ToString and failures logged as
            // _013 and _014.
            XPathNavigator navigator;
            bool hr;
            try
            {
                hr = GetXPathNavigator(xPath, out navigator);
                if (hr)
                {
                    XmlParser.MoveToAttribute(navigator, attribute);
                    navigator.SetValue(value.ToString());
                    return true;
                }
                else
                {
                    string message = CreateErrorMessage("属性の設定で例外発生", xPath, attribute, value.ToString());
                    WriteErrorLog("SeekableXmlParser_013", message, null);
                    return false;
                }
            }
            catch (System.Exception e)
            {
                string message = CreateErrorMessage("属性の設定で例外発生", xPath, attribute, value.ToString());
                WriteErrorLog("SeekableXmlParser_014", message, e);
                return false;
            }
        }

        /// <summary>
        /// Builds text such as "... xPath =&gt; /a attribute =&gt; id value =&gt; 7".
        /// </summary>
        private string CreateErrorMessage(string message, string xPath ,string attribute ,string value)
        {
            StringBuilder str = new StringBuilder(message);
            str.Append(" xPath => " + xPath);
            str.Append(" attribute => " + attribute);
            str.Append(" value => " + value);
            return str.ToString();
        }
        #endregion

        #region ノードの追加
        /// <summary>
        /// 指定した親要素に要素の追加を行う
        /// </summary>
        /// <param name="parenXPath">親要素を指し示すxPath</param>
        /// <param name="xPath">xPathで指定したタグ名、属性のセットを持つ要素が子要素に追加される</param>
        /// <param name="attributes">属性の名前</param>
        /// <param name="values">属性に設定する値</param>
        /// <returns></returns>
        public bool Append(string parenXPath, string xPath, string[] attributes ,string[] values)
        {
            // Appends a new element as the last child of the first node matching parenXPath, using
            // the xPath argument as a plain tag name rather than an XPath, and sets attributes[i]
            // to values[i] on it. A length mismatch logs _017 before any lookup. A missing parent
            // logs _015, and an exception logs _016.
            if (attributes.Length == values.Length)
            {
                try
                {
                    XPathNavigator navigator;
                    bool hr = GetXPathNavigator(parenXPath, out navigator);
                    if (hr)
                    {
                        // The element is inserted into the document when this writer is closed.
                        using (XmlWriter writer = navigator.AppendChild())
                        {
                            writer.WriteStartElement(xPath);
                            for (int i = 0; i < attributes.Length; i++)
                            {
                                // The length check above keeps values[i] in range for every
                                // attribute index.
                                writer.WriteAttributeString(attributes[i], values[i]);
                            }
                            writer.WriteEndElement();
                            writer.Close();
                            return true;
                        }
                    }
                    else
                    {
                        string message = CreateErrorMessage("要素の追加で例外発生", xPath, attributes, values);
                        WriteErrorLog("SeekableXmlParser_015", message, null);
                        return false;
                    }
                }
                catch (System.Exception e)
                {
                    string message = CreateErrorMessage("要素の追加で例外発生", xPath, attributes, values);
                    WriteErrorLog("SeekableXmlParser_016", message, e);
                    return false;
                }
            }
            else
            {
                string message = CreateErrorMessage("attributesとvaluesのコレクション数が違う", xPath, attributes, values);
                WriteErrorLog("SeekableXmlParser_017", message,null);
                return false;
            }
        }

        /// <summary>
        /// 指定した親要素に要素の追加を行う
        /// </summary>
        /// <param name="parenXPath">親要素を指し示すxPath</param>
        /// <param name="xPath">xPathで指定したタグ名、属性のセットを持つ要素が子要素に追加される</param>
        /// <param name="attribute">属性の名前</param>
        /// <param name="value">属性に設定する値</param>
        /// <returns></returns>
        public bool Append(string parenXPath, string xPath, string attribute, string value)
        {
            // Single-attribute form of Append: the new element gets exactly one attribute, and a
            // missing parent logs _018.
            try
            {
                XPathNavigator navigator;
                bool hr = GetXPathNavigator(parenXPath, out navigator);
                if (hr)
                {
                    using (XmlWriter writer = navigator.AppendChild())
                    {
                        writer.WriteStartElement(xPath);
                        writer.WriteAttributeString(attribute, value);
                        writer.WriteEndElement();
                        writer.Close();
                        return true;
                    }
                }
                else
                {
                    string message = CreateErrorMessage("要素の追加で例外発生", xPath, attribute, value);
                    WriteErrorLog("SeekableXmlParser_018", message, null);
                    return false;
                }
            }
            catch (System.Exception e)
            {
                string message = CreateErrorMessage("要素の追加で例外発生", xPath, attribute ,value);
                WriteErrorLog("SeekableXmlParser_015", message, e);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 指定された要素を削除する
        /// </summary>
        /// <param name="xPath">要素を指し示すAPath</param>
        /// <returns></returns>
        public bool Remove(string xPath)
        {
            // Deletes the first node matching xPath together with its subtree. An exception is
            // logged under _019 with that exception as the inner one, and false is returned.
            XPathNavigator navigator;
            try
            {
                GetXPathNavigator(xPath, out navigator);
                navigator.DeleteSelf();
                return true;
            }
            catch (System.Exception e)
            {
                string message = "ノード削除で例外発生 xPath => " + xPath;
                ExceptionInformation exceptionInformation = new ExceptionInformation(ExceptionInformation.ERROR, "SeekableXmlParser_019", message, e);
                using (ExceptionLogWriter exceptionLogWriter = new ExceptionLogWriter(exceptionInformation, errLog, errLogAppend))
                {
                    exceptionLogWriter.Write();
                }
                return false;
            }
        }

        /// <summary>
        /// Deletes every child node of the first node matching xPath but keeps the node itself and
        /// its attributes, which are not children. An exception is logged under _020 and false is
        /// returned.
        /// </summary>
        public bool RemoveAllChildren(string xPath)
        {
            XPathNavigator navigator;
            try
            {
                GetXPathNavigator(xPath, out navigator);
                // DeleteSelf leaves the navigator on the parent, so each pass moves to the current
                // first child again. An element with three children takes three passes, and the
                // fourth MoveToFirstChild returns false and ends the loop.
                while (navigator.MoveToFirstChild())
                {
                    navigator.DeleteSelf();
                }
                return true;
            }
            catch (System.Exception e)
            {
                string message = "ノード削除で例外発生 xPath => " + xPath;
                ExceptionInformation exceptionInformation = new ExceptionInformation(ExceptionInformation.ERROR, "SeekableXmlParser_020", message, e);
                using (ExceptionLogWriter exceptionLogWriter = new ExceptionLogWriter(exceptionInformation, errLog, errLogAppend))
                {
                    exceptionLogWriter.Write();
                }
                return false;
            }
        }

        /// <summary>
        /// 行った変更命令をXmlファイルに反映する
        /// </summary>
        public void Save()
        {
            // Until this runs, changes exist only in memory; this overwrites the file at the path
            // given to the last Load.
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Only clears fields; any later call fails because xmlDocument is null.
        /// </summary>
        public void Dispose()
        {
            xmlDocument = null;
            path = null;
        }
    }
}
