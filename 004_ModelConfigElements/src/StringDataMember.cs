/*
 * Wraps a string whose getter, while the value is null, stores and returns the default given to
 * the constructor.
 */
namespace ModelConfigElements
{
#pragma warning disable

	internal class StringDataMember
	{
		string defaultValue;
		string value;

		public StringDataMember(string defaultValue)
		{
			this.defaultValue = defaultValue;
		}

		public string Value
		{
			get
			{
				value = (value == null) ? defaultValue : value;
				return value;
			}

			set
			{
				this.value = value;
			}
		}
	}
}
