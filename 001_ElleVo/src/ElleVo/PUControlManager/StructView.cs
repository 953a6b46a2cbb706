/*
 * Shows an object's public instance fields as Field/Value rows, using recursive reflection, and
 * writes edited text back into the same object. ShowStruct keeps the object and flattens it into
 * rows whose Field cell holds a path such as "a.b[2].c". GetStruct walks every row, follows its
 * path through setPath and converts the text to the field's type with convert. The kept object is
 * the state the two share, so GetStruct only has something to return after a ShowStruct call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ElleVo.PUControlManager
{
    /// <summary>
    /// 参数表：把设备返回的配置结构按“字段 / 值”逐行显示，值列可编辑，编辑后的结构由 GetStruct 取回
    /// </summary>
    public class StructView : DataGridView
    {
        /// <summary>
        /// The object last shown; GetStruct writes into it and then replaces it with the result.
        /// </summary>
        private object m_value;

        public StructView()
        {
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.RowHeadersVisible = false;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.BackgroundColor = SystemColors.Window;
            this.Columns.Add("Field", "Field");
            this.Columns.Add("Value", "Value");
            // The Field column holds the path that GetStruct uses to find each value, so it stays
            // read-only whatever ShowStruct sets for the Value column.
            this.Columns[0].ReadOnly = true;
        }

        /// <summary>
        /// 显示一个结构，editable 为 false 时只读
        /// </summary>
        public void ShowStruct(object value, bool editable)
        {
            m_value = value;
            this.Rows.Clear();
            this.Columns[1].ReadOnly = !editable;
            if (value != null)
            {
                // Top-level fields get an empty prefix, so each path starts with a bare field
                // name.
                addRows("", value);
            }
        }

        /// <summary>
        /// Recurses by field: IntPtr fields are skipped, array elements get "[i]" appended,
        /// non-simple objects have their fields listed under "name.", and anything else becomes one
        /// row with its ToString text, with null shown as empty.
        /// </summary>
        private void addRows(string prefix, object value)
        {
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object fieldValue = field.GetValue(value);
                string name = prefix + field.Name;
                if (field.FieldType == typeof(IntPtr))
                {
                    continue;
                }
                if (fieldValue is Array)
                {
                    Array array = (Array)fieldValue;
                    for (int i = 0; i < array.Length; i++)
                    {
                        object item = array.GetValue(i);
                        // Null array elements give no row, so they are never written back.
                        if (item != null && isSimple(item.GetType()))
                        {
                            this.Rows.Add(name + "[" + i + "]", item.ToString());
                        }
                        else if (item != null)
                        {
                            addRows(name + "[" + i + "].", item);
                        }
                    }
                }
                else if (fieldValue != null && !isSimple(field.FieldType))
                {
                    addRows(name + ".", fieldValue);
                }
                else
                {
                    this.Rows.Add(name, fieldValue == null ? "" : fieldValue.ToString());
                }
            }
        }

        private static bool isSimple(Type type)
        {
            // Only primitives, enums, string and decimal count as leaf values; any other struct,
            // such as DateTime, is expanded into its public fields.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
        }

        /// <summary>
        /// 取回编辑后的结构；某个值不能转换成其字段类型时返回 null，并在 error 中给出字段名
        /// </summary>
        public object GetStruct(out string error)
        {
            error = null;
            if (m_value == null)
            {
                return null;
            }
            // Commits the cell being edited so its text is read below.
            EndEdit();
            object result = m_value;
            // Every row is written back, unchanged ones included, so each value must survive the
            // trip from ToString through convert.
            foreach (DataGridViewRow row in this.Rows)
            {
                string path = (string)row.Cells[0].Value;
                string text = row.Cells[1].Value == null ? "" : row.Cells[1].Value.ToString();
                try
                {
                    result = setPath(result, path, text);
                }
                catch (Exception)
                {
                    // The first failing path is reported and the remaining rows are not processed.
                    error = path;
                    return null;
                }
            }
            m_value = result;
            return result;
        }

        /// <summary>
        /// 按 "a.b[2].c" 路径写入值，返回改过的（装箱）结构
        /// </summary>
        private static object setPath(object target, string path, string text)
        {
            // Splits off the first segment: "b[2].c" gives head "b[2]" and rest "c"; bracket is 1,
            // so the digits are read from 2 for a length of 4-1-2 = 1, giving index 2 and head
            // "b".
            int dot = path.IndexOf('.');
            string head = dot < 0 ? path : path.Substring(0, dot);
            string rest = dot < 0 ? null : path.Substring(dot + 1);
            int index = -1;
            int bracket = head.IndexOf('[');
            if (bracket >= 0)
            {
                index = int.Parse(head.Substring(bracket + 1, head.Length - bracket - 2));
                head = head.Substring(0, bracket);
            }
            // Looked up by public name; a name that is not found gives null, the next line then
            // throws, and GetStruct reports that row as the error.
            FieldInfo field = target.GetType().GetField(head);
            object fieldValue = field.GetValue(target);
            if (index >= 0)
            {
                Array array = (Array)fieldValue;
                object item = array.GetValue(index);
                Type itemType = array.GetType().GetElementType();
                // The element is read, changed and stored back, so a struct element whose box was
                // changed is copied into the array again.
                array.SetValue(rest == null ? convert(text, itemType) : setPath(item, rest, text), index);
            }
            else if (rest == null)
            {
                fieldValue = convert(text, field.FieldType);
            }
            else
            {
                fieldValue = setPath(fieldValue, rest, text);
            }
            // For a value type, target is a box: setting the field changes that box, and the box
            // is returned so the caller can store it back into its own field or array at every
            // level.
            field.SetValue(target, fieldValue);
            return target;
        }

        private static object convert(string text, Type type)
        {
            if (type.IsEnum)
            {
                // Accepts the member name that ToString produced for the row.
                return Enum.Parse(type, text);
            }
            if (type == typeof(string))
            {
                return text;
            }
            // The invariant culture fixes the number format, so "1.5" parses the same on every
            // machine; empty or malformed text throws here, and GetStruct reports it under that
            // row's path.
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
