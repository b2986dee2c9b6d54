/*
 * Turns a DataTable into JSON text by hand. The two shorter overloads only fill in defaults for
 * the full one: a list, and no replaced columns. The full one writes each row as an object mapping
 * column names to string values and wraps the rows in brackets when islist is true. It can also
 * turn newlines into <br /> in chosen columns.
 */
using System;
using System.Text;
using System.Data;
using Newtonsoft.Json;

namespace quadabex.Util
{
   /// <summary>
   /// Builds JSON text from DataTable rows; every value is written as an escaped string.
   /// </summary>
   public static class Utility
        {
            /// <summary>
            /// DataTable转换成Json格式
            /// </summary>
            /// <param name="dt">DataTable</param>
            public static StringBuilder DataTableToJson(DataTable dt)
            {
                StringBuilder JsonString = DataTableToJson(dt, true);
                return JsonString;
            }

            public static StringBuilder DataTableToJson(DataTable dt, bool islist)
            {
                StringBuilder JsonString = DataTableToJson(dt, islist, "");
                return JsonString;
            }

            /// <summary>
            /// 转换值,替换值中的换行符
            /// </summary>
            /// <param name="replacestr">需要替换的列名,用,隔开</param>
            public static StringBuilder DataTableToJson(DataTable dt, bool islist, string replacestr)
            {
                StringBuilder JsonString = new StringBuilder();
                // An empty table yields an empty builder, not [] or {}. For example, columns a and
                // b with one row 1, x and islist true give [{"a":"1","b":"x"}]. With islist false
                // and two rows, the result is two objects joined by a comma, with no brackets.
                if (dt.Rows.Count > 0)
                {
                    if (islist)
                    {
                        JsonString.Append("[");
                    }
                    bool isdatarow = false;
                    foreach (DataRow dr in dt.Rows)
                    {
                        isdatarow = true;
                        JsonString.Append("{");
                        if (dt.Columns.Count > 0)
                        {
                            bool iscolumn = false;
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                iscolumn = true;
                                string colname = dt.Columns[i].ColumnName;
                                string colval = dr[colname].ToString();
                                // Both sides are wrapped in commas so only whole names match:
                                // "note,des" becomes ",note,des,", which contains ",des," but not
                                // ",de,". Only \n is replaced, so a \r stays in the value.
                                if (replacestr != "" && ("," + replacestr + ",").IndexOf("," + colname + ",") > -1)
                                {
                                    colval = colval.Replace("\n", "<br />");
                                }
                                // Names and values are escaped as JSON strings, so quotes,
                                // backslashes and line breaks stay valid; DBNull prints as an
                                // empty string.
                                JsonString.Append(JsonConvert.ToString(colname) + ":" + JsonConvert.ToString(colval) + ",");
                            }
                            if (iscolumn)
                            {
                                // Drops the comma after the last name-value pair; the same is done
                                // below for the last object.
                                JsonString.Remove(JsonString.Length - 1, 1);
                            }
                        }
                        JsonString.Append("},");
                    }
                    if (isdatarow)
                    {
                        JsonString.Remove(JsonString.Length - 1, 1);
                    }
                    if (islist)
                    {
                        JsonString.Append("]");
                    }
                }
                return JsonString;
            }
        
    }
}
