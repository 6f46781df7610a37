// Stand-in for Steema TeeChart for .NET: the fonts, pens and bevels that src/Chart.cs sets.
using System.Drawing;

namespace Steema.TeeChart.Drawing
{
	public enum BevelStyles { None }

	public class Bevel
	{
		public BevelStyles Inner;
		public BevelStyles Outer;
	}

	public class ChartPen
	{
		public Color Color = Color.Black;
	}

	public class ChartFont
	{
		public string Name = "Verdana";
		public bool Bold;
		public Color Color = Color.Black;

		internal Font Create()
		{
			return new Font(Name, 8, Bold ? FontStyle.Bold : FontStyle.Regular);
		}
	}
}
