// Stand-in for Vectrosity (Starscene Software's line renderer for Unity): a renderer, so the
// lines only keep their points and colour; nothing is drawn.
using UnityEngine;

public enum LineType
{
    Continuous,
    Discrete
}

public class VectorLine
{
    public string name;
    public Vector2[] points;
    public Color color;
    public Material material;
    public float width;
    public LineType lineType;

    public VectorLine(string name, Vector2[] points, Color color, Material material, float width, LineType lineType)
    {
        this.name = name;
        this.points = points;
        this.color = color;
        this.material = material;
        this.width = width;
        this.lineType = lineType;
    }
}

public static class Vector
{
    public static void SetColor(VectorLine line, Color color)
    {
        line.color = color;
    }

    public static void DrawLine(VectorLine line)
    {
    }

    public static void DestroyLine(ref VectorLine line)
    {
        line = null;
    }

    // the rectangle's corners, closed back to the first
    public static void MakeRectInLine(VectorLine line, Vector2 corner, Vector2 oppositeCorner)
    {
        line.points[0] = corner;
        line.points[1] = new Vector2(oppositeCorner.x, corner.y);
        line.points[2] = oppositeCorner;
        line.points[3] = new Vector2(corner.x, oppositeCorner.y);
        line.points[4] = corner;
    }
}
