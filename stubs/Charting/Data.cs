// Stands in for the .NET Framework's System.Windows.Forms.DataVisualization.Charting, which Mono
// only has as NotImplementedException. Chart.Serializer (XML save/load of the whole chart) and
// Chart.DataManipulator (export and mean of a series).
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataManipulator
    {
        readonly Chart chart;
        internal DataManipulator(Chart chart) { this.chart = chart; Statistics = new StatisticFormula(chart); }

        public StatisticFormula Statistics { get; }

        // One table named after the series, columns X (DateTime for DateTime series, else double) and Y.
        public DataSet ExportSeriesValues(string seriesName)
        {
            Series series = chart.Series[seriesName];
            bool dates = series.XValueType == ChartValueType.DateTime;
            DataTable table = new DataTable(seriesName);
            table.Columns.Add("X", dates ? typeof(DateTime) : typeof(double));
            table.Columns.Add("Y", typeof(double));
            foreach (DataPoint p in series.Points)
                table.Rows.Add(dates ? (object)DateTime.FromOADate(p.XValue) : p.XValue, p.YValues[0]);
            DataSet set = new DataSet();
            set.Tables.Add(table);
            return set;
        }
    }

    public class StatisticFormula
    {
        readonly Chart chart;
        internal StatisticFormula(Chart chart) { this.chart = chart; }

        public double Mean(string inputSeriesName)
        {
            DataPointCollection points = chart.Series[inputSeriesName].Points;
            double sum = 0;
            foreach (DataPoint p in points) sum += p.YValues[0];
            return sum / points.Count;
        }
    }

    // Writes the chart's colours, chart areas (with axes and strip lines), series (with points),
    // titles and legends as XML, and reads them back in place of what the chart had.
    public class ChartSerializer
    {
        readonly Chart chart;
        internal ChartSerializer(Chart chart) { this.chart = chart; }
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public void Save(string fileName)
        {
            using (XmlWriter w = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                w.WriteStartElement("Chart");
                w.WriteAttributeString("BackColor", ToText(chart.BackColor));
                w.WriteAttributeString("ForeColor", ToText(chart.ForeColor));
                WriteList(w, "ChartAreas", chart.ChartAreas);
                WriteList(w, "Series", chart.Series);
                WriteList(w, "Titles", chart.Titles);
                WriteList(w, "Legends", chart.Legends);
                w.WriteEndElement();
            }
        }

        public void Load(string fileName) { XmlDocument d = new XmlDocument(); d.Load(fileName); Load(d); }
        public void Load(TextReader reader) { XmlDocument d = new XmlDocument(); d.Load(reader); Load(d); }
        public void Load(XmlReader reader) { XmlDocument d = new XmlDocument(); d.Load(reader); Load(d); }

        void Load(XmlDocument d)
        {
            XmlElement root = d.DocumentElement;
            chart.BackColor = (Color)FromText(typeof(Color), root.GetAttribute("BackColor"));
            chart.ForeColor = (Color)FromText(typeof(Color), root.GetAttribute("ForeColor"));
            chart.ChartAreas.Clear();
            chart.Series.Clear();
            chart.Titles.Clear();
            chart.Legends.Clear();
            foreach (XmlElement e in root.ChildNodes.OfType<XmlElement>())
                if (typeof(Chart).GetProperty(e.Name)?.GetValue(chart) is IList list) ReadList(e, list);
        }

        static void WriteList(XmlWriter w, string name, IList list)
        {
            w.WriteStartElement(name);
            foreach (object item in list) WriteObject(w, item.GetType().Name, item);
            w.WriteEndElement();
        }

        // Settable simple properties become attributes; lists, points and sub-objects become elements.
        static void WriteObject(XmlWriter w, string name, object o)
        {
            w.WriteStartElement(name);
            var props = o.GetType().GetProperties();
            foreach (var p in props)
                if (p.CanWrite && IsSimple(p.PropertyType) && p.GetValue(o) != null)
                    w.WriteAttributeString(p.Name, ToText(p.GetValue(o)));
            foreach (var p in props)
            {
                object v = p.GetValue(o);
                if (v is DataPointCollection points)
                {
                    w.WriteStartElement(p.Name);
                    foreach (DataPoint pt in points)
                    {
                        w.WriteStartElement("DataPoint");
                        w.WriteAttributeString("XValue", ToText(pt.XValue));
                        // Only a point's first Y value is written, and ReadList keeps only the
                        // first of a comma-separated list. The library's serializer saves and
                        // restores every Y value of a point.
                        w.WriteAttributeString("YValues", ToText(pt.YValues[0]));
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                else if (v is IList list && !(v is Array)) WriteList(w, p.Name, list);
                else if (!IsSimple(p.PropertyType) && !p.PropertyType.IsArray) WriteObject(w, p.Name, v);
            }
            w.WriteEndElement();
        }

        static void ReadList(XmlElement e, IList list)
        {
            foreach (XmlElement item in e.ChildNodes.OfType<XmlElement>())
            {
                if (list is DataPointCollection points)
                {
                    points.AddXY((double)FromText(typeof(double), item.GetAttribute("XValue")), (double)FromText(typeof(double), item.GetAttribute("YValues").Split(',')[0]));
                    continue;
                }
                object o = Activator.CreateInstance(typeof(Chart).Assembly.GetType(typeof(Chart).Namespace + "." + item.Name));
                ReadObject(item, o);
                list.Add(o);
            }
        }

        // Attributes and elements naming no property of the object are skipped.
        static void ReadObject(XmlElement e, object o)
        {
            foreach (XmlAttribute a in e.Attributes)
            {
                var p = o.GetType().GetProperty(a.Name);
                if (p != null && p.CanWrite) p.SetValue(o, FromText(p.PropertyType, a.Value));
            }
            foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>())
            {
                object v = o.GetType().GetProperty(child.Name)?.GetValue(o);
                if (v is IList list) ReadList(child, list);
                else if (v != null) ReadObject(child, v);
            }
        }

        static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Color) || t == typeof(Font);

        static string ToText(object v)
        {
            switch (v)
            {
                case double d: return d.ToString("R", Inv);
                case Color c: return c.IsEmpty ? "" : c.IsNamedColor ? c.Name : "#" + c.ToArgb().ToString("X8");
                case Font f: return f.Name + "|" + f.Size.ToString("R", Inv) + "|" + f.Style + "|" + f.Unit;
                default: return Convert.ToString(v, Inv);
            }
        }

        static object FromText(Type t, string s)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(Color))
                return s == "" ? Color.Empty : s[0] == '#' ? Color.FromArgb(int.Parse(s.Substring(1), NumberStyles.HexNumber)) : Color.FromName(s);
            if (t == typeof(Font))
            {
                string[] f = s.Split('|');
                return new Font(f[0], float.Parse(f[1], Inv), (FontStyle)Enum.Parse(typeof(FontStyle), f[2]), (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), f[3]));
            }
            return Convert.ChangeType(s, t, Inv);
        }
    }
}
