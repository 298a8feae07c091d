/*
 * Holds a mutable pair of double coordinates; IsEmpty is true only when both are exactly zero, and
 * property browsers hide it.
 */
namespace depthMonitorPC
{
	class PuntoGrafico
	{
		private double x;
		private double y;



		[System.ComponentModel.Browsable(false)]
		public bool IsEmpty
		{
			get { return this.x == 0 && this.y == 0; }
		}

		public double X
		{
			get { return this.x; }
			set { this.x = value; }
		}

		public double Y
		{
			get { return this.y; }
			set { this.y = value; }
		}
		public PuntoGrafico(double x, double y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
