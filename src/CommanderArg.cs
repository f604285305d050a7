/*
 * Holds one command-line item and renders it as text: a named option with an optional value, a
 * bare flag, or a quoted data item.
 */
using System;


namespace pdf2html
{
    public class CommanderArg
    {
        private string name = "";
        public string Name
        {
            get { return name; }
        }

        private string value = "";
        public string Value
        {
            get { return value; }
        }

        private string data = "";
        private string flag = "";

        public CommanderArg(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// The bool decides whether the text is stored as a flag or as data, and the other field
        /// stays empty.
        /// </summary>
        public CommanderArg(string data, bool flag)
        {
            if (!flag)
            {
                this.data = data;
            }
            else
            {
                this.flag = data;
            }
        }

        /// <summary>
        /// The fields are checked in the order flag, data, value, so a non-empty earlier field wins
        /// and empty strings fall through. Double quotes are stripped before wrapping, so data
        /// a"b.pdf becomes "ab.pdf".
        /// </summary>
        public String getArgLine(string prefix, string joiner)
        {
            string res = "";

            if (!String.IsNullOrEmpty(this.flag))
            {
                res = prefix + this.flag;
            }
            else if (!String.IsNullOrEmpty(this.data))
            {
                res = "\"" + data.Replace("\"", "") + "\"";
            }
            else if (!String.IsNullOrEmpty(this.value))
            {
                res = prefix + name + joiner + "\"" + value.Replace("\"", "") + "\"";

            }
            else
            {
                res = prefix + name+joiner;
            }
            return res;
        }

    }
}
