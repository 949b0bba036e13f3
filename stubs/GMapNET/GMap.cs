// Stand-in for GMap.NET (map control, not served by NuGet here): a plain control that holds its
// position, zoom and overlays of markers and draws the markers around the position; no map tiles
// are fetched.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.MapProviders;

namespace GMap.NET
{
    /// <summary>
    /// GMapControl keeps its settings as plain properties, of which painting reads only Position,
    /// Zoom, EmptyTileColor, MarkersEnabled, Overlays and the control's size. It repaints when an
    /// overlay is added to or removed from Overlays, but not when markers change inside an overlay.
    /// Painting clears to EmptyTileColor, or BackColor when that is empty; when MarkersEnabled is
    /// set it places each marker by its Web Mercator offset from Position at the current Zoom and
    /// draws it, as a red dot or, for GMarkerGoogle, its bitmap standing on the point, with tooltip
    /// text only in Always mode.
    /// </summary>
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng) : this() { Lat = lat; Lng = lng; }
        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public enum MouseWheelZoomType { MousePositionAndCenter, MousePositionWithoutCenter, ViewCenter }
    public enum AccessMode { ServerOnly, ServerAndCache, CacheOnly }

    public class GMaps
    {
        public static GMaps Instance { get; } = new GMaps();
        public AccessMode Mode { get; set; }
    }
}

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider { public abstract string Name { get; } }

    public class OpenStreetMapProvider : GMapProvider
    {
        public static OpenStreetMapProvider Instance { get; } = new OpenStreetMapProvider();
        public override string Name { get { return "OpenStreetMap"; } }
    }
}

namespace GMap.NET.WindowsForms
{
    public enum HelperLineOptions { DontShow, ShowAlways, ShowOnModifierKey }
    public enum ScaleModes { Integer, Fractional }
    public enum MarkerTooltipMode { OnMouseOver, Never, Always }

    public class GMapMarker
    {
        public GMapMarker(PointLatLng pos) { Position = pos; }
        public PointLatLng Position { get; set; }
        public Point LocalPosition { get; set; }
        public string ToolTipText { get; set; }
        public MarkerTooltipMode ToolTipMode { get; set; }
        public virtual void OnRender(Graphics g) { g.FillEllipse(Brushes.Red, LocalPosition.X - 4, LocalPosition.Y - 4, 8, 8); }
    }

    public class GMapOverlay
    {
        public GMapOverlay(string id) { Id = id; }
        public string Id { get; private set; }
        public ObservableCollection<GMapMarker> Markers { get; } = new ObservableCollection<GMapMarker>();
    }

    public class GMapControl : UserControl
    {
        public GMapControl() { Overlays.CollectionChanged += (s, e) => Invalidate(); }

        public ObservableCollection<GMapOverlay> Overlays { get; } = new ObservableCollection<GMapOverlay>();
        public GMapProvider MapProvider { get; set; }
        public PointLatLng Position { get; set; }
        public double Zoom { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }
        public float Bearing { get; set; }
        public bool CanDragMap { get; set; }
        public bool GrayScaleMode { get; set; }
        public bool NegativeMode { get; set; }
        public bool MarkersEnabled { get; set; }
        public bool PolygonsEnabled { get; set; }
        public bool RoutesEnabled { get; set; }
        public bool ShowTileGridLines { get; set; }
        public int LevelsKeepInMemmory { get; set; }
        public int RetryLoadTile { get; set; }
        public Color EmptyTileColor { get; set; }
        public Color SelectedAreaFillColor { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public ScaleModes ScaleMode { get; set; }
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public MouseButtons DragButton { get; set; }

        /// <summary>Needs a geocoder service, which this stand-in has not: the position stays and false is returned.</summary>
        public bool SetPositionByKeywords(string keys) { return false; }

        /// <summary>Web Mercator pixel offset of the marker from the map position, centred in the control.</summary>
        public void UpdateMarkerLocalPosition(GMapMarker marker)
        {
            double scale = 256 * Math.Pow(2, Zoom);
            Func<double, double> y = lat => Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)) / (2 * Math.PI) * scale;
            marker.LocalPosition = new Point(Width / 2 + (int)((marker.Position.Lng - Position.Lng) / 360 * scale),
                Height / 2 - (int)(y(marker.Position.Lat) - y(Position.Lat)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(EmptyTileColor.IsEmpty ? BackColor : EmptyTileColor);
            if (!MarkersEnabled) return;
            foreach (GMapOverlay o in Overlays)
                foreach (GMapMarker m in o.Markers)
                {
                    UpdateMarkerLocalPosition(m);
                    m.OnRender(e.Graphics);
                    if (m.ToolTipMode == MarkerTooltipMode.Always && m.ToolTipText != null)
                        e.Graphics.DrawString(m.ToolTipText, Font, Brushes.Black, m.LocalPosition.X + 6, m.LocalPosition.Y - 6);
                }
        }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    public class GMarkerGoogle : GMapMarker
    {
        public GMarkerGoogle(PointLatLng p, Bitmap bitmap) : base(p) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; private set; }
        public override void OnRender(Graphics g)
        {
            g.DrawImage(Bitmap, LocalPosition.X - Bitmap.Width / 2, LocalPosition.Y - Bitmap.Height);
        }
    }
}
