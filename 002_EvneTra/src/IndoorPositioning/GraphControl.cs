/*
 * Keeps two collections of things to draw: map images at fixed positions, and device icons keyed
 * by device id. OnPaint draws them under one Zoom scale transform, over an optional 50-unit grid.
 * AddDeviceShape turns plan coordinates into control coordinates once, using the control's size at
 * that moment, so a later resize does not move devices already placed. When a device is added off
 * the UI thread, the repaint is posted to the UI thread, but the dictionary is written on the
 * calling thread.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static SelraRix.HTTPOperation;

namespace SelraRix.IndoorPositioning
{
    /// <summary>
    /// Draws an indoor floor plan and the devices located on it. The plan is placed where the map
    /// page puts it; a device at (x, y) of the plan is drawn at the control's centre plus
    /// (x, -y) times the plan's image_scale, all times Zoom.
    /// </summary>
    public class GraphControl : Panel
    {
        /// <summary>
        /// Holds a plan image and the point where its top-left corner is drawn; only Zoom scales
        /// it.
        /// </summary>
        private class MapShape
        {
            public IndoorMap map;
            public PointF location;
            public Image image;
        }

        private class DeviceShape
        {
            public string name;
            public PointF location;
            public Image image;
        }

        private List<MapShape> m_maps = new List<MapShape>();
        /// <summary>
        /// Keyed by dev_id, so adding a device again replaces its shape and moves it.
        /// </summary>
        private Dictionary<string, DeviceShape> m_devices = new Dictionary<string, DeviceShape>();
        private float m_zoom = 1F;

        public GraphControl()
        {
            this.DoubleBuffered = true;
        }

        public bool ShowGrid { get; set; }

        public float Zoom
        {
            get { return m_zoom; }
            set
            {
                // Zero or a negative value falls back to 1, e.g. setting 0 gives 1.
                m_zoom = value > 0 ? value : 1F;
                this.Invalidate();
            }
        }

        public void AddMapShape(IndoorMap indoorMap, PointF location, Image mapImage)
        {
            m_maps.Add(new MapShape { map = indoorMap, location = location, image = mapImage });
            this.Invalidate();
        }

        /// <summary>
        /// Adds the device or moves it to its new location.
        /// </summary>
        public void AddDeviceShape(string name, IndoorMap indoorMap, DeviceMapLocation location, Image image)
        {
            // With no map, or an image_scale of 0 or less, one plan unit is one pixel.
            double scale = (indoorMap != null && indoorMap.image_scale > 0) ? indoorMap.image_scale : 1;
            // Screen y grows downward, so plan y is subtracted. Example: a 400×300 control,
            // location (10, 20) and scale 2 give (200 + 20, 150 − 40) = (220, 110).
            PointF point = new PointF(this.Width / 2F + (float)(location.x * scale), this.Height / 2F - (float)(location.y * scale));
            m_devices[location.dev_id] = new DeviceShape { name = name, location = point, image = image };
            // Invalidate is posted with BeginInvoke when called off the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(this.Invalidate));
            }
            else
            {
                this.Invalidate();
            }
        }

        public void ClearResource()
        {
            m_maps.Clear();
            m_devices.Clear();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // Everything below is drawn in unzoomed units, so the control's bounds are divided by
            // m_zoom.
            g.ScaleTransform(m_zoom, m_zoom);
            if (ShowGrid)
            {
                // Example: Width 500 and zoom 2 draw lines at 0, 50, … 200, covering the 250
                // logical units that are visible.
                for (int x = 0; x < this.Width / m_zoom; x += 50)
                {
                    g.DrawLine(Pens.LightGray, x, 0, x, this.Height / m_zoom);
                }
                for (int y = 0; y < this.Height / m_zoom; y += 50)
                {
                    g.DrawLine(Pens.LightGray, 0, y, this.Width / m_zoom, y);
                }
            }
            foreach (MapShape map in m_maps)
            {
                g.DrawImage(map.image, map.location);
            }
            // Draws from a list copied from the dictionary's values.
            foreach (DeviceShape device in new List<DeviceShape>(m_devices.Values))
            {
                // Centres the icon on its point and writes the name starting at the icon's right
                // edge.
                g.DrawImage(device.image, device.location.X - device.image.Width / 2F, device.location.Y - device.image.Height / 2F);
                g.DrawString(device.name, this.Font, Brushes.Black, device.location.X + device.image.Width / 2F, device.location.Y);
            }
        }
    }
}
