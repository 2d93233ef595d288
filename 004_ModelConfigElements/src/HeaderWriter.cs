using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace ModelConfigElements
{
    public abstract class HeaderWriter
    {
        public abstract bool WriteNecessaryFiles(
            ModelConfig modelConfig,
            string filePath,
            out string error);

        protected static string GetEnumString(Type enumType)
        {
            var enumString = "enum class " + enumType.Name + " {\n";
            foreach (var value in Enum.GetValues(enumType))
            {
                enumString += "\t" + (value.ToString() + " = " + ((int)(value)).ToString());
                if ((int)value == (int)Enum.GetValues(enumType).GetValue(Enum.GetValues(enumType).Length - 1))
                {
                    enumString += "\n";
                }
                else
                {
                    enumString += ",\n";
                }
            }

            enumString += "};\n";

            return enumString;
        }

        protected static string GetEnumStrings(List<Type> enumTypes)
        {
            var enumStrings = "";
            foreach (Type type in enumTypes)
            {
                enumStrings += GetEnumString(type);
                enumStrings += "\n";
            }

            return enumStrings;
        }

        protected static string ConvertToPascalCase(string snakeCase)
        {
            if (string.IsNullOrEmpty(snakeCase))
            {
                return snakeCase;
            }

            string lowerCase = snakeCase.ToLower();
            var parts = lowerCase.Split('_');

            StringBuilder pascalCase = new StringBuilder();
            foreach (var part in parts)
            {
                if (!string.IsNullOrEmpty(part))
                {
                    pascalCase.Append(char.ToUpper(part[0]));
                    if (part.Length > 1)
                    {
                        pascalCase.Append(part.Substring(1));
                    }
                }
            }

            return pascalCase.ToString();
        }

        protected static string GetEnumStringMapToString(Type enumType)
        {
            var enumString = "inline const std::map<" + enumType.Name + ", std::string> " + enumType.Name + "StringMap = \n";
            enumString += "{\n";
            foreach (var value in Enum.GetValues(enumType))
            {
                enumString += "\t{" + enumType.Name + "::" + value.ToString() + ", \"" + value.ToString() + "\"}";
                if ((int)value == (int)Enum.GetValues(enumType).GetValue(Enum.GetValues(enumType).Length - 1))
                {
                    enumString += "\n";
                }
                else
                {
                    enumString += ",\n";
                }
            }

            enumString += "};\n";

            return enumString;
        }

        protected static string GetEnumStringMapToStrings(List<Type> enumTypes)
        {
            var enumStrings = "";
            foreach (Type type in enumTypes)
            {
                enumStrings += GetEnumStringMapToString(type);
                enumStrings += "\n";
            }

            return enumStrings;
        }

        protected static string GenerateIfDefGuards(ref string guardName)
        {
            var ifGuardHeader = "";
            ifGuardHeader += "#ifndef " + guardName + "\n";
            ifGuardHeader += "#define " + guardName + "\n";
            ifGuardHeader += "//******************************************************************************\n";
            ifGuardHeader += "//** This file is auto generated. DO NOT EDIT!\n";
            ifGuardHeader += "//** Generated on: " + DateTime.Now.ToString("yyyy-MM-dd") + "\n";
            ifGuardHeader += "//******************************************************************************\n";
            ifGuardHeader += "\n";

            return ifGuardHeader;
        }

        protected static string GenerateFooterGuards(ref string guardName)
        {
            var footerGuard = "";

            footerGuard += "\n";
            footerGuard += "\n";
            footerGuard += "\n";

            footerGuard += "//******************************************************************************\n";
            footerGuard += "#endif // " + guardName + "\n";

            return footerGuard;
        }

        protected static string GenerateEnumStringInstantiations(ref ModelConfig modelConfig)
        {
            var enums = modelConfig.GetEnums();
            var enumStrings = GetEnumStrings(enums);
            enumStrings += GetEnumStringMapToStrings(enums);

            return enumStrings;
        }

        protected static void WriteHeaderToFile(ref string header, ref string filePath)
        {
            using var writer = new StreamWriter(filePath);
            writer.Write(header);
            writer.Flush();
            writer.Close();
        }

        // ---- XML doc comment helpers ------

        // Locate ModelConfigElements.xml beside the executing assembly and
        // parse it. Returns an empty dictionary if the assembly location is
        // unknown.
        internal static Dictionary<string, XMLDocCommentInfo> LoadXmlDocComments()
        {
            var assemblyLocation = Assembly.GetExecutingAssembly().Location;
            var assemblyDirectory = string.IsNullOrEmpty(assemblyLocation) ? string.Empty : Path.GetDirectoryName(assemblyLocation);
            var xmlPath = string.IsNullOrEmpty(assemblyDirectory) ? string.Empty : Path.Combine(assemblyDirectory, "ModelConfigElements.xml");

            return string.IsNullOrEmpty(xmlPath) ? new Dictionary<string, XMLDocCommentInfo>() : XMLDocCommentReader.Load(xmlPath);
        }

        // Render documentation metadata as a Doxygen block comment. The XML
        // <summary> is emitted as @brief and <remarks> as @details, so a
        // property's XML summary and remarks become the matching Doxygen
        // header on its generated getter declaration.
        internal static string GenerateDoxygenComment(XMLDocCommentInfo docInfo)
        {
            if (docInfo == null || !docInfo.HasContent())
            {
                return string.Empty;
            }

            var commentBuilder = new StringBuilder();
            commentBuilder.AppendLine("/**");

            var summaryText = docInfo.Summary;
            var remarksText = docInfo.Remarks;

            if (!string.IsNullOrWhiteSpace(summaryText))
            {
                AppendBriefBlock(commentBuilder, summaryText);
            }

            if (!string.IsNullOrWhiteSpace(remarksText))
            {
                if (!string.IsNullOrWhiteSpace(summaryText))
                {
                    commentBuilder.AppendLine(" *");
                }

                commentBuilder.AppendLine(" * @details");
                AppendCommentBlock(commentBuilder, remarksText);
            }

            commentBuilder.AppendLine(" */");

            return commentBuilder.ToString();
        }

        private static void AppendBriefBlock(StringBuilder commentBuilder, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            var normalizedText = text.Replace("\r\n", "\n").Replace('\r', '\n');
            var lines = normalizedText.Split('\n');
            var firstLine = true;

            foreach (var line in lines)
            {
                if (firstLine)
                {
                    commentBuilder.AppendLine($" * @brief {line}");
                    firstLine = false;
                }
                else if (line.Length == 0)
                {
                    commentBuilder.AppendLine(" *");
                }
                else
                {
                    commentBuilder.AppendLine($" * {line}");
                }
            }
        }

        private static void AppendCommentBlock(StringBuilder commentBuilder, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            var normalizedText = text.Replace("\r\n", "\n").Replace('\r', '\n');
            var lines = normalizedText.Split('\n');

            foreach (var line in lines)
            {
                if (line.Length == 0)
                {
                    commentBuilder.AppendLine(" *");
                }
                else
                {
                    commentBuilder.AppendLine($" * {line}");
                }
            }
        }
    }
}
