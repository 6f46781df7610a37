// Stand-in for Steema TeeChart for .NET: the Bar, Line, HorizBar and HorizLine series that
// src/Chart.cs fills, each drawing its points and their marks.
using System;
using System.Collections.Generic;
using System.Drawing;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
	public enum MarksStyles { Label }

	public class ValueList
	{
		public bool DateTime;
	}

	public class SeriesMarks
	{
		public bool Visible = true;
		public int DrawEvery = 1;
		public int ArrowLength = 8;
		public Color Color = Color.LightYellow;
		public ChartPen Arrow = new ChartPen();
		public MarksStyles Style = MarksStyles.Label;
		public ChartFont Font = new ChartFont();
	}

	/// <summary>
	/// Points of one series: X goes along the bottom axis and Y along the left one. A horizontal
	/// series runs its values along the bottom axis at positions on the left axis.
	/// </summary>
	public abstract class Series
	{
		public ValueList XValues = new ValueList();
		public ValueList YValues = new ValueList();
		public SeriesMarks Marks = new SeriesMarks();
		internal readonly bool Horizontal;
		internal List<double> X = new List<double>();
		internal List<double> Y = new List<double>();
		protected List<string> Texts = new List<string>();
		protected List<Color> Colors = new List<Color>();

		protected Series(Chart chart, bool horizontal)
		{
			Horizontal = horizontal;
			chart.Series.Add(this);
		}

		public void Add(double x, double y, string text, Color color)
		{
			X.Add(x);
			Y.Add(y);
			Texts.Add(text);
			Colors.Add(color);
		}

		public void Add(DateTime x, double y, string text, Color color)
		{
			Add(x.ToOADate(), y, text, color);
		}

		/// <summary>
		/// map turns a point's values into pixels; unit is the pixels of one unit along the
		/// position axis.
		/// </summary>
		internal abstract void Draw(Graphics g, Func<double, double, PointF> map, float unit);

		/// <summary>
		/// Every DrawEvery-th point that has a text gets it in a box, an arrow's length beside its
		/// end: above it, or to its right on a horizontal series.
		/// </summary>
		protected void DrawMarks(Graphics g, Func<double, double, PointF> map)
		{
			if(!Marks.Visible)
			{
				return;
			}
			using(Font font = Marks.Font.Create())
			using(Brush back = new SolidBrush(Marks.Color))
			using(Brush fore = new SolidBrush(Marks.Font.Color))
			using(Pen arrow = new Pen(Marks.Arrow.Color))
			{
				for(int i = 0; i < X.Count; i += Math.Max(Marks.DrawEvery, 1))
				{
					if(Texts[i].Length == 0)
					{
						continue;
					}
					PointF end = map(X[i], Y[i]);
					SizeF size = g.MeasureString(Texts[i], font);
					PointF tip = Horizontal ? new PointF(end.X + Marks.ArrowLength, end.Y) : new PointF(end.X, end.Y - Marks.ArrowLength);
					RectangleF box = Horizontal ? new RectangleF(tip.X, tip.Y - size.Height / 2, size.Width, size.Height)
						: new RectangleF(tip.X - size.Width / 2, tip.Y - size.Height, size.Width, size.Height);
					g.DrawLine(arrow, end, tip);
					g.FillRectangle(back, box);
					g.DrawString(Texts[i], font, fore, box.Location);
				}
			}
		}
	}

	/// <summary>
	/// Bars from zero to each value, as thick as percent of one unit of the position axis.
	/// </summary>
	public abstract class BarSeries : Series
	{
		protected BarSeries(Chart chart, bool horizontal) : base(chart, horizontal) {}

		protected void DrawBars(Graphics g, Func<double, double, PointF> map, float thickness)
		{
			for(int i = 0; i < X.Count; i++)
			{
				PointF end = map(X[i], Y[i]);
				PointF start = Horizontal ? map(0, Y[i]) : map(X[i], 0);
				RectangleF bar = Horizontal ? new RectangleF(start.X, end.Y - thickness / 2, end.X - start.X, thickness)
					: new RectangleF(end.X - thickness / 2, end.Y, thickness, start.Y - end.Y);
				using(Brush brush = new SolidBrush(Colors[i]))
				{
					g.FillRectangle(brush, bar);
				}
				g.DrawRectangle(Pens.Black, bar.X, bar.Y, bar.Width, bar.Height);
			}
			DrawMarks(g, map);
		}
	}

	/// <summary>
	/// A line through the points in the order they were added, in the colour of each segment's
	/// first point.
	/// </summary>
	public abstract class LineSeries : Series
	{
		protected LineSeries(Chart chart, bool horizontal) : base(chart, horizontal)
		{
			Marks.Visible = false;
		}

		internal override void Draw(Graphics g, Func<double, double, PointF> map, float unit)
		{
			for(int i = 1; i < X.Count; i++)
			{
				using(Pen pen = new Pen(Colors[i - 1], 2))
				{
					g.DrawLine(pen, map(X[i - 1], Y[i - 1]), map(X[i], Y[i]));
				}
			}
			DrawMarks(g, map);
		}
	}

	public class Bar : BarSeries
	{
		public Bar(Chart chart) : base(chart, false) {}

		internal override void Draw(Graphics g, Func<double, double, PointF> map, float unit)
		{
			DrawBars(g, map, unit * 0.7f);
		}
	}

	public class HorizBar : BarSeries
	{
		public int BarHeightPercent = 70;

		public HorizBar(Chart chart) : base(chart, true) {}

		internal override void Draw(Graphics g, Func<double, double, PointF> map, float unit)
		{
			DrawBars(g, map, unit * BarHeightPercent / 100);
		}
	}

	public class Line : LineSeries
	{
		public Line(Chart chart) : base(chart, false) {}
	}

	public class HorizLine : LineSeries
	{
		public HorizLine(Chart chart) : base(chart, true) {}
	}
}
