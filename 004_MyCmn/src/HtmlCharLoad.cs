/*
 * Holds simple HTML node types and a tokenizer. The tokenizer splits text on whitespace while
 * keeping quoted runs whole, then groups the words into commands and their arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MyCmn
{
    public class HtmlNode
    {
        public enum NodeType
        {
            Text,
            Tag,
            TreeTag,
        }

        public NodeType Type { get; set; }
    }

    public class HtmlTreeTagNode : HtmlNode
    {
        public HtmlTreeTagNode() { Type = NodeType.TreeTag; }

        public HtmlTreeTagNode Parent { get; set; }

        /// <summary>
        /// AddNode only appends to this list; it does not set Parent.
        /// </summary>
        public List<HtmlNode> Nodes = new List<HtmlNode>();

        public void AddNode(HtmlNode Node) { Nodes.Add(Node); }
    }

    /// <summary>
    /// 按字符读取文本, 引号内的空白不分隔.
    /// </summary>
    public class HtmlCharLoad
    {
        public class CmdArgItem
        {
            public string Cmd { get; set; }
            public string[] Args { get; set; }
        }

        private string Text;

        public HtmlCharLoad(string Text) { this.Text = Text ?? ""; }

        /// <summary>
        /// 读取命令参数: 以 CommandSign 开头的是命令, 其后是它的参数. 引号保留在参数中.
        /// </summary>
        public IEnumerable<CmdArgItem> LoadCmdArgs(char CommandSign)
        {
            var words = new List<string>();
            var sb = new StringBuilder();
            char quote = '\0';
            // A quote opened by " or ' lasts until the same character appears again. An unclosed
            // quote takes the rest of the text into one word.
            foreach (var c in Text)
            {
                if (quote != '\0')
                {
                    sb.Append(c);
                    if (c == quote) quote = '\0';
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                    sb.Append(c);
                }
                else if (char.IsWhiteSpace(c))
                {
                    // Only non-empty words are kept, so word[0] below always exists.
                    if (sb.Length > 0) words.Add(sb.ToString());
                    sb.Clear();
                }
                else sb.Append(c);
            }
            if (sb.Length > 0) words.Add(sb.ToString());

            var ret = new List<CmdArgItem>();
            // Example with '/': `/a 1 "x y" /b` gives a with args 1 and "x y" (quotes kept) and b
            // with none. Words before the first command are dropped.
            foreach (var word in words)
            {
                // Cmd holds the word without its sign character.
                if (word[0] == CommandSign) ret.Add(new CmdArgItem { Cmd = word.Substring(1), Args = new string[0] });
                else if (ret.Any()) ret.Last().Args = ret.Last().Args.Concat(new[] { word }).ToArray();
            }
            return ret;
        }
    }
}
