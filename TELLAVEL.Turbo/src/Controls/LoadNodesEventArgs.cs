/*
 * Event arguments for a request to load tree nodes, filled from JSON in the constructor. Property
 * "X" gives the list of excluded strings; every other property is passed on to Node, an
 * ExpansionNode describing the node to expand. Handlers put the loaded nodes into Result.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Linq;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class LoadNodesEventArgs : EventArgs, IJsonDeserializable
    {
        private string[] _exclude;
        /// <summary>
        /// A fresh ExpansionNode is the target for all properties other than "X".
        /// </summary>
        private BaseTreeNode _node = new ExpansionNode();
        private TreeNodeCollection _result = new TreeNodeCollection();

        public LoadNodesEventArgs(IJsonReader jr)
        {
            Deserialize(jr);
        }

        public BaseTreeNode Node
        {
            get { return _node; }
        }

        public string[] Exclude
        {
            get { return _exclude; }
        }

        public TreeNodeCollection Result
        {
            get { return _result; }
        }


        #region IJsonDeserializable Members

        public void Deserialize(IJsonReader jr)
        {
            this.DeserializeObject(jr);
        }

        public void DeserializeContent(IJsonReader jr, string propShortName)
        {
            switch (propShortName)
            {
                case "X":
                    var lst = new List<string>();

                    // Reads strings until the first non-string token, which must be the closing
                    // bracket; an empty array gives an empty Exclude, while a missing "X" leaves
                    // Exclude null.
                    jr.Read(JsonToken.LBracket);
                    while (jr.TokenType == JsonToken.String)
                    {
                        lst.Add((string)jr.Value);
                        jr.Read();
                    }

                    jr.Expect(JsonToken.RBracket);
                    _exclude = lst.ToArray();
                    break;

                default:
                    Node.DeserializeContent(jr, propShortName);
                    break;
            }
        }


        #endregion
    }
}
