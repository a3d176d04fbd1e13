/*
 * Measures how far a point lies from the line through two end points.
 */
using System;
using System.Drawing;

internal struct LineSegment
{

	public Point Start;

	public Point End;

	public LineSegment(Point start, Point end)
	{
		this.Start = start;
		this.End = end;
	}

	/// <summary>
	/// Projects p onto the unbounded line (t is not clamped) and returns the squared distance. For
	/// Start (0,0), End (10,0) and p (3,4), t is 0.3, the projection is (3,0) and the result is 16.
	/// </summary>
	public double DistanceTo(Point p)
	{
		double t = ((((p.X - this.Start.X)
						* (this.End.X - this.Start.X))
					+ ((p.Y - this.Start.Y)
						* (this.End.Y - this.Start.Y)))
					/ this.SquaredDistance(this.End, this.Start));
		Point proj = new Point(((int)((this.Start.X + (t * (this.End.X - this.Start.X))))), ((int)((this.Start.Y + (t * (this.End.Y - this.Start.Y))))));
		return this.SquaredDistance(proj, p);
	}

	private double SquaredDistance(Point p1, Point p2)
	{
		return Math.Abs((((p2.X - p1.X)
					* (p2.X - p1.X))
					+ ((p2.Y - p1.Y)
						* (p2.Y - p1.Y))));
	}
}
