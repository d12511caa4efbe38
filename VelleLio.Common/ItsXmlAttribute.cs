/*
 * Pairs an attribute name with a set of values, plus two translation flags. Each value this class
 * adds is stored as a dictionary key mapped to true, and ToString renders the name followed by the
 * values in braces.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace VelleLio.Common
{
	[Serializable]
	public class ItsXmlAttribute
	{
		#region Properties
		#region Attribute
		private string attribute = "";

		public string Attribute
		{
			get { return attribute; }
		}
		#endregion
		#region Values
		/// <summary>
		/// Stays null when only the name is given, until AddValue or the setter supplies a
		/// dictionary.
		/// </summary>
		private Dictionary<string, bool> values = null;

		public Dictionary<string, bool> Values
		{
			get { return values; }
			set { values = value; }
		}
		#endregion
		public bool Translate = false;
		public bool TranslateTag = true;
		#endregion

		#region Constructor
		public ItsXmlAttribute(string attribute)
		{
			this.attribute = attribute;
		}

		public ItsXmlAttribute(string attribute, string value)
		{
			this.attribute = attribute;
			values = new Dictionary<string, bool>();
			values.Add(value, true);
		}
		#endregion

		public void AddValue(string value)
		{
			if (values == null)
				values = new Dictionary<string, bool>();

			// Repeated values are ignored, so each value appears once.
			if (!values.Keys.Contains(value))
				values.Add(value, true);
		}

		#region Overrides
		public override string ToString()
		{
			string value = attribute;
			if (values != null)
			{
				value += "{";
				foreach (string sz in values.Keys)
					value += sz + ", ";
				// Drops the trailing comma and space; for example, name lang with values en and de
				// gives lang{en, de}, in the dictionary's key order.
				value = value.Substring(0, (value.Length - 2));
				value += "}";
			}
			return value;
		}
		#endregion
	}
}
