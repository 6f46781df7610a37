// Stand-in for Steema TeeChart for .NET: the chart, its panel, header and axes, as src/Chart.cs uses
// them. Draw paints them and every series into a Graphics.
using System;
using System.Collections.Generic;
using System.Drawing;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public enum AxisLabelStyle { Value }

	/// <summary>
	/// The series drawn by one TChart; a series adds itself when it is created.
	/// </summary>
	public class Chart
	{
		internal List<Series> Series = new List<Series>();
	}

	public class Aspect
	{
		public bool View3D = true;
	}

	public class Legend
	{
		public bool Visible = true;
	}

	public class Header
	{
		public string Text = "";
		public ChartFont Font = new ChartFont();
	}

	public class Panel
	{
		public Color Color = Color.LightGray;
		public Bevel Bevel = new Bevel();
	}

	public class AxisLabels
	{
		public int Angle;
		public AxisLabelStyle Style;
		public string DateTimeFormat = "";
	}

	public class AxisTitle
	{
		public string Caption = "";
		public int Angle;
		public ChartFont Font = new ChartFont();
	}

	public class Axis
	{
		public AxisLabels Labels = new AxisLabels();
		public AxisTitle Title = new AxisTitle();
		public double Increment;
		internal bool Automatic = true;
		internal double Minimum, Maximum;

		/// <summary>
		/// Fixes the axis range; without it the range follows the values.
		/// </summary>
		public void SetMinMax(double min, double max)
		{
			Automatic = false;
			Minimum = min;
			Maximum = max;
		}
	}

	public class Axes
	{
		public Axis Left = new Axis();
		public Axis Bottom = new Axis();
	}

	public class TChart
	{
		public Chart Chart = new Chart();
		public Aspect Aspect = new Aspect();
		public Legend Legend = new Legend();
		public Header Header = new Header();
		public Panel Panel = new Panel();
		public Axes Axes = new Axes();
		public Size Size = new Size(400, 250);

		public int Width { get { return Size.Width; } }
		public int Height { get { return Size.Height; } }

		/// <summary>
		/// Paints the panel, the header, the axes with their titles, and each series scaled into
		/// the area inside the axes. The first value of a point goes along the bottom axis and the
		/// second along the left one.
		/// </summary>
		public void Draw(Graphics g)
		{
			g.Clear(Panel.Color);
			Rectangle area = new Rectangle(80, 40, Math.Max(Width - 120, 1), Math.Max(Height - 100, 1));
			bool horizontal = Chart.Series.Count > 0 && Chart.Series[0].Horizontal;
			double xMin, xMax, yMin, yMax;
			Range(Axes.Bottom, false, !horizontal, out xMin, out xMax);
			Range(Axes.Left, true, horizontal, out yMin, out yMax);

			DrawText(g, Header.Text, Header.Font, Width / 2, 18, 0);
			DrawText(g, Axes.Bottom.Title.Caption, Axes.Bottom.Title.Font, area.Left + area.Width / 2, area.Bottom + 35, Axes.Bottom.Title.Angle);
			DrawText(g, Axes.Left.Title.Caption, Axes.Left.Title.Font, area.Left - 40, area.Top + area.Height / 2, Axes.Left.Title.Angle);
			g.DrawLine(Pens.Black, area.Left, area.Top, area.Left, area.Bottom);
			g.DrawLine(Pens.Black, area.Left, area.Bottom, area.Right, area.Bottom);

			Func<double, double, PointF> map = (x, y) => new PointF(
				(float)(area.Left + (x - xMin) / (xMax - xMin) * area.Width),
				(float)(area.Bottom - (y - yMin) / (yMax - yMin) * area.Height));
			float unit = horizontal ? (float)(area.Height / (yMax - yMin)) : (float)(area.Width / (xMax - xMin));
			foreach(Series s in Chart.Series)
			{
				s.Draw(g, map, unit);
			}
		}

		/// <summary>
		/// A position axis is padded by half a unit on each side; a value axis starts at zero and
		/// leaves room above the largest value for its marks.
		/// </summary>
		private void Range(Axis axis, bool left, bool positions, out double min, out double max)
		{
			min = double.MaxValue;
			max = double.MinValue;
			foreach(Series s in Chart.Series)
			{
				foreach(double v in left ? s.Y : s.X)
				{
					min = Math.Min(min, v);
					max = Math.Max(max, v);
				}
			}
			if(min > max)
			{
				min = 0;
				max = 1;
			}
			if(positions)
			{
				min -= 0.5;
				max += 0.5;
			}
			else
			{
				min = Math.Min(min, 0);
				max += (max - min) * 0.2;
			}
			if(!axis.Automatic)
			{
				min = axis.Minimum;
				max = axis.Maximum;
			}
			if(max <= min)
			{
				max = min + 1;
			}
		}

		internal static void DrawText(Graphics g, string text, ChartFont chartFont, float x, float y, int angle)
		{
			if(text.Length == 0)
			{
				return;
			}
			using(Font font = chartFont.Create())
			using(Brush brush = new SolidBrush(chartFont.Color))
			{
				SizeF size = g.MeasureString(text, font);
				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				g.TranslateTransform(x, y);
				g.RotateTransform(-angle);
				g.DrawString(text, font, brush, -size.Width / 2, -size.Height / 2);
				g.Restore(state);
			}
		}
	}
}
