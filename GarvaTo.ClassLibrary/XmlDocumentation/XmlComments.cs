using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace GarvaTo.Sql.XmlDocumentation
{
    /// <summary>
    /// The XML doc comment of a stored procedure: the lines starting with "---" that stand above
    /// CREATE PROC in its header, read as XML without their prefix.
    /// </summary>
    public class XmlComments
    {
        static readonly Regex CreateLine = new Regex(@"^\s*CREATE\s+PROC", RegexOptions.IgnoreCase);
        static readonly Regex CommentLine = new Regex(@"^\s*---(?!-) ?");

        XmlDocument m_document;

        XmlElement m_summary;
        /// <summary>
        /// The summary element; an empty one where the comment has none.
        /// </summary>
        public XmlElement Summary
        {
            get { return m_summary; }
        }

        public XmlComments(StoredProcedure procedure, bool addMissingParams)
            : this(procedure, addMissingParams, true)
        {
        }

        public XmlComments(StoredProcedure procedure, bool addMissingParams, bool removeUnknownParams)
        {
            var lines = Lines(procedure.TextHeader);
            var block = CommentBlock(lines);
            var text = lines.Where((l, i) => block[i]).Select(l => CommentLine.Replace(l, "", 1) + "\n");
            m_document = new XmlDocument();
            m_document.PreserveWhitespace = true;
            m_document.LoadXml("<doc>" + string.Concat(text) + "</doc>");
            XmlElement root = m_document.DocumentElement;
            m_summary = root["summary"];
            if (m_summary == null)
            {
                m_summary = m_document.CreateElement("summary");
                root.PrependChild(m_summary);
            }
            var names = new List<string>();
            foreach (StoredProcedureParameter parameter in procedure.Parameters)
                names.Add(parameter.Name.TrimStart('@'));
            if (removeUnknownParams)
            {
                foreach (XmlElement param in Params())
                {
                    if (!names.Any(n => Same(n, param.GetAttribute("name")))) Remove(param);
                }
            }
            if (addMissingParams)
            {
                // Each missing param goes after the param of the parameter before it, so the params
                // keep the order of the parameters.
                XmlNode previous = m_summary;
                foreach (string name in names)
                {
                    XmlElement param = Params().FirstOrDefault(p => Same(p.GetAttribute("name"), name));
                    if (param == null)
                    {
                        param = m_document.CreateElement("param");
                        param.SetAttribute("name", name);
                        root.InsertAfter(param, previous);
                        root.InsertBefore(m_document.CreateWhitespace("\n"), param);
                    }
                    previous = param;
                }
            }
        }

        List<XmlElement> Params()
        {
            return m_document.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "param").ToList();
        }

        public string ToComments(string prefix, bool includeParams)
        {
            return ToComments(prefix, includeParams, true);
        }

        /// <summary>
        /// The comment as text, every line starting with the prefix, lines joined by CR LF. Indent
        /// lays the XML out afresh; without it the text stays as written.
        /// </summary>
        public string ToComments(string prefix, bool includeParams, bool indent)
        {
            var document = new XmlDocument();
            document.PreserveWhitespace = !indent;
            document.LoadXml(m_document.OuterXml);
            if (!includeParams)
            {
                foreach (XmlNode param in document.DocumentElement.SelectNodes("param"))
                    Remove(param);
            }
            string xml;
            if (!indent)
                xml = document.DocumentElement.InnerXml;
            else
            {
                var settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.NewLineChars = "\n";
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                var writer = new StringWriter();
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                {
                    foreach (XmlNode node in document.DocumentElement.ChildNodes)
                        node.WriteTo(xmlWriter);
                }
                xml = writer.ToString();
            }
            var lines = Lines(xml).SkipWhile(l => l.Trim().Length == 0).Reverse().SkipWhile(l => l.Trim().Length == 0).Reverse();
            return string.Join("\r\n", lines.Select(l => prefix + l));
        }

        /// <summary>
        /// The text without the "---" comment block above CREATE; every other line stays.
        /// </summary>
        public static string RemoveSqlComments(string text)
        {
            var lines = Lines(text);
            var block = CommentBlock(lines);
            return string.Join("\r\n", lines.Where((l, i) => !block[i]));
        }

        /// <summary>
        /// Removes the node with the line break before it.
        /// </summary>
        static void Remove(XmlNode node)
        {
            if (node.PreviousSibling is XmlWhitespace) node.ParentNode.RemoveChild(node.PreviousSibling);
            node.ParentNode.RemoveChild(node);
        }

        /// <summary>
        /// For each line, whether it belongs to the "---" comment block above CREATE.
        /// </summary>
        static List<bool> CommentBlock(List<string> lines)
        {
            int create = lines.FindIndex(l => CreateLine.IsMatch(l));
            return lines.Select((l, i) => i < create && CommentLine.IsMatch(l)).ToList();
        }

        static List<string> Lines(string text)
        {
            return text.Replace("\r\n", "\n").Split('\n').ToList();
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
