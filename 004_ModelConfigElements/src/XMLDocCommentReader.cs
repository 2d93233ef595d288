/*
 * Reads a compiled XML documentation file and builds a dictionary from ModelConfig property names
 * to their summary and remarks text. Load walks every member element and keeps only those whose
 * name carries the ModelConfig property prefix. Both texts go through NormalizeText, which trims
 * surrounding blank lines, strips the common indent and collapses blank runs. A missing file, or
 * an XmlException or IOException while loading, yields an empty or partial dictionary rather than
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ModelConfigElements
{
    /// <summary>
    /// Represents parsed XML documentation comment information for a property.
    /// </summary>
    internal class XMLDocCommentInfo
    {
        public string PropertyName { get; }
        public string Summary { get; }
        public string Remarks { get; }

        public XMLDocCommentInfo(string propertyName, string summary, string remarks)
        {
            // Null inputs become empty strings, so HasContent and callers can read Length without
            // null checks.
            this.PropertyName = propertyName ?? string.Empty;
            this.Summary = summary ?? string.Empty;
            this.Remarks = remarks ?? string.Empty;
        }

        public bool HasContent()
        {
            // True when either text is non-empty; the property name is not considered.
            return this.Summary.Length > 0 || this.Remarks.Length > 0;
        }
    }

    /// <summary>
    /// Reads and parses XML documentation comments from the compiled XML documentation file.
    /// </summary>
    internal static class XMLDocCommentReader
    {
        /// <summary>
        /// Loads XML documentation comments from the specified file.
        /// </summary>
        /// <param name="xmlFilePath">Path to the XML documentation file</param>
        /// <returns>Dictionary mapping property name to XMLDocCommentInfo</returns>
        public static Dictionary<string, XMLDocCommentInfo> Load(string xmlFilePath)
        {
            // Returned as-is when the file is absent, so a missing documentation file gives an
            // empty map, not an error.
            Dictionary<string, XMLDocCommentInfo> result = new Dictionary<string, XMLDocCommentInfo>();

            if (!File.Exists(xmlFilePath))
            {
                return result;
            }

            try
            {
                XDocument doc = XDocument.Load(xmlFilePath);

                // Find all member elements
                IEnumerable<XElement> memberElements = doc.Descendants("member");

                foreach (XElement memberElement in memberElements)
                {
                    // Members that are not ModelConfig properties, or that have no name attribute,
                    // parse to an empty string and are skipped.
                    string memberName = ParseMemberName(memberElement.Attribute("name")?.Value);
                    if (string.IsNullOrEmpty(memberName))
                    {
                        continue;
                    }

                    // Extract summary
                    XElement? summaryElement = memberElement.Element("summary");
                    // Only the first summary element is read; its Value joins the text of all
                    // nested nodes.
                    string summary = NormalizeText(summaryElement?.Value);

                    // Extract remarks
                    IEnumerable<XElement> remarksElements = memberElement.Elements("remarks");
                    // Several remarks elements are joined with a blank line between them before
                    // normalizing; when there are none, this gives an empty string.
                    string remarks = NormalizeText(string.Join("\n\n", remarksElements.Select(element => element.Value)));

                    XMLDocCommentInfo info = new XMLDocCommentInfo(memberName, summary, remarks);
                    // The indexer overwrites, so a duplicate property name keeps the last entry.
                    result[memberName] = info;
                }
            }
            catch (XmlException ex)
            {
                // Only XmlException and IOException are caught; the warning is printed and
                // whatever was gathered so far is returned.
                Console.WriteLine($"Warning: XML documentation file is malformed: {ex.Message}");
            }
            catch (IOException ex)
            {
                Console.WriteLine($"Warning: Failed to read XML documentation file: {ex.Message}");
            }

            return result;
        }

        /// <summary>
        /// Parses the member name from XML documentation comment member attribute.
        /// Example: "P:ModelConfigElements.ModelConfig.DEFAULT_PRINTER_MODEL" -> "DEFAULT_PRINTER_MODEL"
        /// </summary>
        /// <param name="memberName">Fully qualified member name</param>
        /// <returns>Property name</returns>
        private static string ParseMemberName(string? memberName)
        {
            if (string.IsNullOrWhiteSpace(memberName))
            {
                return string.Empty;
            }

            // Ordinal comparison means the prefix must match case exactly; a method entry ("M:")
            // or a property of another type returns empty.
            const string prefix = "P:ModelConfigElements.ModelConfig.";
            if (!memberName.StartsWith(prefix, StringComparison.Ordinal))
            {
                return string.Empty;
            }

            return memberName.Substring(prefix.Length);
        }

        /// <summary>
        /// Trims leading and trailing blank lines from documentation text while preserving single blank lines.
        /// </summary>
        /// <param name="text">Raw text from the XML documentation comment</param>
        /// <returns>Normalized documentation text</returns>
        private static string NormalizeText(string? text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            // Windows and old Mac line endings become \n first, so the split gives one entry per
            // line.
            string[] lines = text!
                .Replace("\r\n", "\n")
                .Replace('\r', '\n')
                .Split('\n');

            int startIndex = 0;
            // Leading and then trailing blank lines are skipped by moving the two indexes inward.
            while (startIndex < lines.Length && string.IsNullOrWhiteSpace(lines[startIndex]))
            {
                startIndex++;
            }

            int endIndex = lines.Length - 1;
            while (endIndex >= startIndex && string.IsNullOrWhiteSpace(lines[endIndex]))
            {
                endIndex--;
            }

            if (startIndex > endIndex)
            {
                return string.Empty;
            }

            // Finds the smallest indent over non-blank lines; any whitespace character, tab
            // included, counts as one column.
            int minIndent = int.MaxValue;
            for (int i = startIndex; i <= endIndex; i++)
            {
                string line = lines[i];
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                int indent = 0;
                while (indent < line.Length && char.IsWhiteSpace(line[indent]))
                {
                    indent++;
                }

                if (indent < minIndent)
                {
                    minIndent = indent;
                }
            }

            if (minIndent == int.MaxValue)
            {
                minIndent = 0;
            }

            List<string> normalized = new List<string>();
            // Runs of blank lines inside the text collapse to a single empty entry; the flag
            // resets after each non-blank line.
            bool linePendingBlank = false;
            for (int i = startIndex; i <= endIndex; i++)
            {
                string line = lines[i];
                if (string.IsNullOrWhiteSpace(line))
                {
                    if (!linePendingBlank)
                    {
                        normalized.Add(string.Empty);
                        linePendingBlank = true;
                    }
                    continue;
                }

                string trimmedLine = line.Length >= minIndent
                    ? line.Substring(minIndent)
                    : line.TrimEnd();

                // Each kept line loses the common indent and its trailing whitespace.
                normalized.Add(trimmedLine.TrimEnd());
                linePendingBlank = false;
            }

            // Example: lines "", "    First", "      more", "", "", "    Last" give start 1, end 5
            // and indent 4, producing "First\n  more\n\nLast".
            return string.Join("\n", normalized);
        }
    }
}
