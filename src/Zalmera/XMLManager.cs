/*
 * Loads a text resource, parses it as XML and returns the text of each item element found under a
 * slash-separated path of one to three element names, in document order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Linq;
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// XMLManager - XML Class Builder and Set/Get tools
    /// </summary>
    public class XMLManager
    {

        public static List<String> ReadFromResources(string fileName, string xmlPath)
        {
            // Resources.Load yields a TextAsset whose ToString gives the file text; for a missing
            // resource Load returns null and this line throws.
            string file = Resources.Load(fileName).ToString();
            List<string> items = new List<string>();
            XDocument doc = XDocument.Parse(file);
            IEnumerable<XElement> nodes = null;
            string[] nodesNames = xmlPath.Split('/');

            // Descendants matches at any depth at every step, so item elements nested anywhere
            // below the path count. A path of four or more names leaves nodes null and the loop
            // below throws.
            if (nodesNames.Length == 1)
                nodes = doc.Descendants(nodesNames[0]).Descendants("item");
            else if (nodesNames.Length == 2)
                nodes = doc.Descendants(nodesNames[0]).Descendants(nodesNames[1]).Descendants("item");
            else if (nodesNames.Length == 3)
                nodes = doc.Descendants(nodesNames[0]).Descendants(nodesNames[1]).Descendants(nodesNames[2]).Descendants("item");

            foreach (XElement el in nodes)
            {
                items.Add(el.Value);
            }

            return items;
        }
    }
}
