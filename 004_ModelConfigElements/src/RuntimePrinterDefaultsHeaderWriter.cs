/*
 * Emits a C/C++ header whose macros read printer defaults at run time from an extern
 * PrinterConfigWrapper named globalConfig.
 */
namespace ModelConfigElements
{
	using System.Collections.Generic;
	
	public class RuntimePrinterDefaultsHeaderWriter : PrinterDefaultsHeaderWriter
	{
		public RuntimePrinterDefaultsHeaderWriter()
			:base()
		{
		}
		
		protected override string GenerateDefineStatement(KeyValuePair<string, object> property)
		{
			// Each key K becomes "#define K (globalConfig.Get" plus the PascalCase form of K plus
			// "())", followed by a newline.
			return "#define " + property.Key + " (globalConfig.Get" + HeaderWriter.ConvertToPascalCase(property.Key) + "())" + "\n";
		}
		
		protected override string GenerateIncludes()
		{
			return "#include \"PrinterConfigWrapper.h\"" + "\n" +
			"\n" +
			"#include <string>" + "\n" +
			"#include <map>" + "\n" +
			"\n" +
			"extern PrinterConfigWrapper globalConfig;" + "\n" +
			"\n";
		}
	}
}
