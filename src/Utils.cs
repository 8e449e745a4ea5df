/*
 * Defines small geometry types built on indices: Edge holds two point indices, Point holds double
 * coordinates compared exactly, and Triangle holds three point indices.
 */
using System;

public class Edge : IEquatable<Edge>
{
	public int p1;
	public int p2;
	
	public Edge(int point1, int point2)
	{
		p1 = point1;
		p2 = point2;
	}
	
	public Edge()
			: this(0, 0) {   }

	/// <summary>
	/// Direction does not matter, so Edge(1,2) equals both Edge(2,1) and Edge(1,2).
	/// </summary>
	public bool Equals(Edge other)
	{
		return ((p1 == other.p2) && (p2 == other.p1)) || ((p1 == other.p1) && (p2 == other.p2));
	}
}

public class Point
{
	protected double _X;
	protected double _Y;
	
	public Point(double x, double y)
	{
		_X = x;
		_Y = y;
	}
	public double X { get { return _X; } set { _X = value; } }
	public double Y { get { return _Y; } set { _Y = value; } }

	public bool Equals2D(Point other)
	{
		return X == other.X && Y == other.Y;
	}
	
};

public class Triangle
{
	public int p1;
	public int p2;
	public int p3;
	public Triangle(int point1, int point2 , int point3)
	{
		p1 = point1;
		p2 = point2;
		p3 = point3;
	}
	public Triangle()
			: this(0, 0, 0) {   }
};
