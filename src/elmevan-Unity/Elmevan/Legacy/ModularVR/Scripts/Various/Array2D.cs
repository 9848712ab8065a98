/*
 * Fixed-size two-dimensional grid of references, stored row-major in one flat array.
 */
using UnityEngine;

[System.Serializable]
public class Array2D<T> where T : class
{

	private T[] array;
	private int xSize;
	private int ySize; 

	public Array2D()
	{
		array = new T[0];
	}

	public Array2D(int xSize, int ySize)
	{

		// If either size is below 1, the error is logged and construction stops, so both sizes
		// stay 0 and no array is created.
		if(xSize <= 0)
		{
			Debug.LogError("[Array2D] : Tried to create an array of xSize smaller than 1");
			return;
		}

		if(ySize <= 0)
		{
			Debug.LogError("[Array2D] : Tried to create an array of ySize smaller than 1");
			return;
		}

		this.xSize = xSize;
		this.ySize = ySize;

		array = new T[ySize * xSize];
	}

	public int SizeX(){
		return xSize;
	}

	public int SizeY(){
		return ySize;
	}

	public T Get(int x, int y)
	{
		// Cell (x, y) sits at x + y*xSize, so in a 4-wide grid (2, 1) is index 6; only the flat
		// array's own bounds are checked.
		return array[x+y*xSize];
	}

	public void Set(T obj, int x, int y)
	{
		array[x+y*xSize] = obj;
	}

}
