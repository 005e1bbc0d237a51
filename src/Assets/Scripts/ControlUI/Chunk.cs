/*
 * Defines a grid index with component-wise equality, and a map tile that stores which of its sides
 * have streets. The street flags are relative to the tile's own facing, which setDirection sets.
 * isStreet turns a world direction into the tile's local side before reading the flags.
 */
using UnityEngine;

 
public struct Index2D
{
    public int x;
    public int z;

    public Index2D(int x, int z)
    {
        this.x = x;
        this.z = z;
    }

    public static bool operator ==(Index2D a, Index2D b)
    {
        if (a.z == b.z && a.x == b.x)
        {
            return true;
        }
        return false;
    }

    public static bool operator !=(Index2D a, Index2D b)
    {
        if (a.z != b.z || a.x != b.x)
        {
            return true;
        }
        return false;
    }
}

public class Chunk : MonoBehaviour
{
    public bool isCrossroad;

    public Index2D ID;

    private direction forwardDirection;

    public enum direction { NORTH, EAST, SOUTH, WEST}

    public bool eaststreet;

    public bool southstreet;

    public bool weststreet;

    public bool northstreet;

    /// <summary>
    /// Maps 0 to 3 onto north, east, south and west; any other id gives false.
    /// </summary>
    private bool getStreetByID(int id)
    {
        switch (id)
        {
            case 0:
                return northstreet;
            case 1:
                return eaststreet;
            case 2:
                return southstreet;
            case 3:
                return weststreet;
            default:
                return false;
        }
    }

    public bool isStreet(direction dir)
    {
        // Rotates the asked direction into the tile's frame. For example, with forward EAST (1),
        // asking NORTH (0) gives -1, which wraps to 3, so weststreet is read.
        int neededDir = (int)dir - (int)forwardDirection;
        if (neededDir < 0)
        {
            neededDir += 4;
        }
        return getStreetByID(neededDir);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void setDirection(direction dir)
    {
        forwardDirection = dir;
    }
}
