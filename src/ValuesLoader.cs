/*
 * Reads named numbers from the XML text resource "values" once, on the first lookup, and answers
 * every later lookup from the cached dictionary.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public static class ValuesLoader {
	private static Dictionary<string, float> values;

	public static float getValue(string name) {
		if (values == null) {
			values = new Dictionary<string, float>();
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(((TextAsset) Resources.Load("values", typeof(TextAsset))).text);
			foreach (XmlElement value in xml.DocumentElement.ChildNodes) {
				values[value.GetAttribute("name")] = float.Parse(value.InnerText, CultureInfo.InvariantCulture);
			}
		}
		return values[name];
	}

	public static int getInt(string name) {
		// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
		return (int) getValue(name);
	}
}
