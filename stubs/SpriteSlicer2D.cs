// Replacement for the outside sprite-slicing package: it cuts the outline (PolygonCollider2D) of
// each sprite that a swipe crosses, with the Clipper2 package, and makes an object for each piece.
// The sprite's image is not cut: the pieces show the whole sprite, as nothing is drawn here.
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using UnityEngine;

/// <summary>
/// Stretches the swipe far past both ends and builds a large rectangle on each side of that line,
/// then intersects a qualifying sprite's world-space outline with both rectangles, so each
/// resulting polygon becomes a new object that keeps the sprite's tag and transform and gets a
/// share of its mass by area. The sprite itself is then destroyed or deactivated.
/// </summary>
public static class SpriteSlicer2D
{
    private const int Precision = 6;
    private const double Far = 1e4;

    /// <summary>
    /// Cuts every active sprite with a PolygonCollider2D whose outline the swipe crosses with both ends
    /// outside it. tagFilter, if given, names the tags to cut, split on '|'.
    /// </summary>
    public static void SliceAllSprites(Vector3 start, Vector3 end, bool destroySlicedObjects, ref List<SpriteSlicer2DSliceInfo> sliced, string tagFilter = null)
    {
        string[] tags = tagFilter?.Split('|').Select(tag => tag.Trim()).ToArray();
        PointD a = new PointD(start.x, start.y), b = new PointD(end.x, end.y);
        double length = System.Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
        if (length == 0)
            return;
        PointD along = new PointD((b.x - a.x) / length * Far, (b.y - a.y) / length * Far), across = new PointD(-along.y, along.x);
        PointD from = new PointD(a.x - along.x, a.y - along.y), to = new PointD(b.x + along.x, b.y + along.y);
        PathsD[] halves =
        {
            new PathsD { new PathD { from, to, new PointD(to.x + across.x, to.y + across.y), new PointD(from.x + across.x, from.y + across.y) } },
            new PathsD { new PathD { from, new PointD(from.x - across.x, from.y - across.y), new PointD(to.x - across.x, to.y - across.y), to } }
        };

        foreach (PolygonCollider2D collider in Resources.FindObjectsOfTypeAll<PolygonCollider2D>())
        {
            GameObject sprite = collider.gameObject;
            SpriteRenderer renderer = sprite.GetComponent<SpriteRenderer>();
            if (!sprite.activeInHierarchy || renderer == null || (tags != null && !tags.Contains(sprite.tag)))
                continue;

            Transform transform = sprite.transform;
            PathD outline = new PathD(collider.points.Select(point => transform.TransformPoint(point)).Select(point => new PointD(point.x, point.y)));
            List<double> crossings = Crossings(a, b, outline);
            if (crossings.Count < 2 || Clipper.PointInPolygon(a, outline, Precision) != PointInPolygonResult.IsOutside
                || Clipper.PointInPolygon(b, outline, Precision) != PointInPolygonResult.IsOutside)
                continue;

            SpriteSlicer2DSliceInfo info = new SpriteSlicer2DSliceInfo
            {
                SlicedObject = sprite,
                SliceEnterWorldPosition = start + (end - start) * (float)crossings.Min(),
                SliceExitWorldPosition = start + (end - start) * (float)crossings.Max()
            };
            Rigidbody2D body = sprite.GetComponent<Rigidbody2D>();
            double mass = body == null ? 1 : body.mass, area = System.Math.Abs(Clipper.Area(outline));
            PathsD subject = new PathsD { outline };
            foreach (PathD piece in halves.SelectMany(half => Clipper.Intersect(subject, half, FillRule.NonZero, Precision)))
            {
                GameObject child = new GameObject(sprite.name + "_" + (info.ChildObjects.Count + 1)) { tag = sprite.tag };
                child.transform.position = transform.position;
                child.transform.eulerAngles = transform.eulerAngles;
                child.transform.localScale = transform.localScale;
                child.AddComponent<SpriteRenderer>().sprite = renderer.sprite;
                child.AddComponent<PolygonCollider2D>().points = piece.Select(point => (Vector2)transform.InverseTransformPoint(new Vector3((float)point.x, (float)point.y, 0))).ToArray();
                child.AddComponent<Rigidbody2D>().mass = (float)(mass * System.Math.Abs(Clipper.Area(piece)) / area);
                info.ChildObjects.Add(child);
            }

            if (destroySlicedObjects)
                Object.Destroy(sprite);
            else
                sprite.SetActive(false);
            sliced.Add(info);
        }
    }

    /// <summary>Where the segment a-b crosses the outline's edges, as fractions of the way from a to b.</summary>
    private static List<double> Crossings(PointD a, PointD b, PathD outline)
    {
        List<double> crossings = new List<double>();
        double dx = b.x - a.x, dy = b.y - a.y;
        for (int i = 0; i < outline.Count; i++)
        {
            PointD p = outline[i], q = outline[(i + 1) % outline.Count];
            double ex = q.x - p.x, ey = q.y - p.y, denominator = dx * ey - dy * ex;
            if (denominator == 0)
                continue;
            double s = ((p.x - a.x) * ey - (p.y - a.y) * ex) / denominator, u = ((p.x - a.x) * dy - (p.y - a.y) * dx) / denominator;
            if (s >= 0 && s <= 1 && u >= 0 && u <= 1)
                crossings.Add(s);
        }
        return crossings;
    }
}
