using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// A filter of a repeater's entries: the property's expression, how it compares and the value
	/// it compares with.
	/// </summary>
	public class RepeaterFilter : IJsonCompatible
	{
		public string Expression { get; set; }
		public RepeaterFilterOperator Operator { get; set; }
		public string Value { get; set; }

		public bool IsDirty { get { return true; } }

		public void Serialize(JsonWriter jw)
		{
			this.SerializeObject(jw);
		}

		public void SerializeContents(JsonWriter jw)
		{
			jw.PropertyName("E");
			jw.Value(Expression);
			jw.PropertyName("O");
			jw.Value((long)Operator);
			jw.PropertyName("V");
			jw.Value(Value);
		}

		public void Deserialize(IJsonReader jr)
		{
			this.DeserializeObject(jr);
		}

		public void DeserializeContent(IJsonReader jr, string propShortName)
		{
			switch (propShortName)
			{
				case "E": Expression = (string)jr.Value; break;
				case "O": Operator = (RepeaterFilterOperator)(long)jr.Value; break;
				case "V": Value = (string)jr.Value; break;
			}
		}
	}
}
