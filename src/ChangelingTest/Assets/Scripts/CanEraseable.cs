/*
 * Lets a sprite be erased, or painted in from coverTex, with a round brush that follows the pen
 * object, or the mouse when no pen is set. Start copies the sprite's texture into eraseTex and
 * shows that copy. Each Update, once the subclass's Check_bool allows it, stamps the stroke from
 * the last brush point to the current one into eraseTex. It then samples the texture and calls
 * Finish_Clear or Finish_Fill when that mode is complete; setCanClear and setCanFill read
 * eraseTex, so they need Start to have run.
 */
using UnityEngine;

public abstract class CanEraseable : MonoBehaviour {
    public Texture2D coverTex;

    public bool canClear = false;
    public bool canFill = false;

    public GameObject pen;
    /// <summary>
    /// Offset in world units added to the brush position in Update only, not when setCanClear or
    /// setCanFill set the stroke start.
    /// </summary>
    private Vector3 adjust = new Vector3(0, 0, 0f);
    /// <summary>
    /// Brush radius in texture pixels; R/2 is also subtracted from every brush coordinate.
    /// </summary>
    public int R = 30;

    private SpriteRenderer render;

    private Texture2D eraseTex;
    public Texture2D currentTex;

    private bool isClear = false;
    private bool isFill = false;

    private Vector3 from = Vector3.zero;
    private Vector3 to = Vector3.zero;

    void Start() {
        render = GetComponent<SpriteRenderer>();
        // With an empty sprite, builds a cover-sized texture of white at alpha 0.002, nearly
        // invisible but not zero.
        if (render.sprite == null && coverTex != null)
        {
            currentTex = new Texture2D(coverTex.width, coverTex.height);

            for (int x = 0; x < coverTex.width; x++) {
                for (int y = 0; y < coverTex.height; y++) {
                    currentTex.SetPixel(x, y, new Color(1f, 1f, 1f, 0.002f));
                }
            }
            currentTex.Apply();
        }
        else {
            currentTex = render.sprite.texture;
        }

        if (eraseTex == null) {
            eraseTex = new Texture2D(currentTex.width, currentTex.height);
        }
        eraseTex.SetPixels(currentTex.GetPixels());
        eraseTex.Apply();

        // Uses the default 100 pixels per unit and a centered pivot, which match the brush
        // conversion of world offset times 100 plus half the texture size.
        render.sprite = Sprite.Create(eraseTex, new Rect(0f, 0f, currentTex.width, currentTex.height), new Vector2(.5f, .5f));

        this.Before_Drawn();
    }

    public void setAdjust(Vector3 v) {
        this.adjust = v;
    }

    public void setCoverText(Texture2D cover) {
        this.coverTex = cover;
    }

    public void setCanClear(bool bo) {
        this.canClear = bo;
        if (bo) {
            this.isClear = false;
        }

        // Restarts the stroke at the current brush point so the first stamp does not join an older
        // position. Example: brush at the object's center, width 200, R 30 gives x = 0 + 100 - 15
        // = 85.
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (pen != null) {
            pos = pen.transform.position;
        }
        pos = pos - transform.position;
        int x = (int)(pos.x * 100f) + eraseTex.width / 2 - this.R / 2;
        int y = (int)(pos.y * 100f) + eraseTex.height / 2 - this.R / 2;
        this.from.x = x;
        this.from.y = y;
    }

    public void setCanFill(bool bo)
    {
        this.canFill = bo;
        if (bo) {
            this.isFill = false;
        }

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (pen != null) {
            pos = pen.transform.position;
        }
        pos = pos - transform.position;
        int x = (int)(pos.x * 100f) + eraseTex.width / 2 - this.R / 2;
        int y = (int)(pos.y * 100f) + eraseTex.height / 2 - this.R / 2;
        this.from.x = x;
        this.from.y = y;
    }

    public abstract void Before_Drawn();

    public void setFrom(Vector3 v) {
        this.from = v;
    }

    void Update() {
        if (!Check_bool()) {
            return;
        }
       
        if ((canClear && !isClear) || (canFill && !isFill)) {
            //Draw
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (pen != null) {
                pos = pen.transform.position;
            }

            pos = pos - transform.position + adjust;
            int x = (int)(pos.x * 100f) + eraseTex.width / 2 - this.R/2;
            int y = (int)(pos.y * 100f) + eraseTex.height / 2 - this.R / 2;

            to.x = x;
            to.y = y;

            // Bounding box of the segment grown by R on every side and clamped to the texture;
            // "Top" is the lower y, since texture rows count up from the bottom.
            int ThisEraseBoxTop = (int) Mathf.Clamp(Mathf.Min(from.y, to.y) - R, 0, eraseTex.height);
            int ThisEraseBoxLeft = (int) Mathf.Clamp(Mathf.Min(from.x, to.x) - R, 0, eraseTex.width);
            float ThisEraseBoxBottom = Mathf.Clamp(Mathf.Max(from.y, to.y) + R, 0, eraseTex.height);
            float ThisEraseBoxright = Mathf.Clamp(Mathf.Max(from.x, to.x) + R, 0, eraseTex.width);

            int ThisEraseBoxWidth = (int)(ThisEraseBoxright - ThisEraseBoxLeft);
            int ThisEraseBoxHeight = (int)(ThisEraseBoxBottom - ThisEraseBoxTop);

            // Only pixels whose center lies within R+1 of the segment change; for R = 30 that is a
            // squared distance of 961.
            var outerBlastRadius2 = (R + 1) * (R + 1);

            Color[] areaColors = eraseTex.GetPixels(ThisEraseBoxLeft, ThisEraseBoxTop, ThisEraseBoxWidth, ThisEraseBoxHeight);

            Color[] areaBasedColors = areaColors;
            if (canFill) {
                areaBasedColors = coverTex.GetPixels(ThisEraseBoxLeft, ThisEraseBoxTop, ThisEraseBoxWidth, ThisEraseBoxHeight);
            }

            Color blankOut = new Color(0, 0, 0, 0.002f);
            Vector2 startPoint = new Vector2(ThisEraseBoxLeft, ThisEraseBoxTop);


            for (int localY = 0; localY < ThisEraseBoxHeight; ++localY) {
                for (int localX = 0; localX < ThisEraseBoxWidth; ++localX) {
                    Vector2 currentPoint = new Vector2(localX, localY) + startPoint;
                    Vector2 pixCenter = currentPoint + new Vector2(.5f, .5f);
                    var distFromLineSqr = (pixCenter - NearestPointStrict(from, to, pixCenter)).sqrMagnitude;
                    if (distFromLineSqr > outerBlastRadius2) continue;

                    if (canFill) {
                        // Visible cover pixels are copied; fully transparent ones become black at
                        // alpha 0.002.
                        if (areaBasedColors[localY * ThisEraseBoxWidth + localX].a != 0f) {
                            areaColors[localY * ThisEraseBoxWidth + localX] = areaBasedColors[localY * ThisEraseBoxWidth + localX];
                        }
                        else {
                            areaColors[localY * ThisEraseBoxWidth + localX] = blankOut;
                        }
                    }
                    else if (canClear) {
                        // GaussFalloff at d = R is 360^-1.01, about 0.0026. A positive result
                        // writes blankOut, while a zero result makes blankOut the pixel's own
                        // color for later pixels.
                        distFromLineSqr = GaussFalloff(Mathf.Sqrt(distFromLineSqr), R);
                        if (distFromLineSqr > 0f) {
                        }
                        else {
                            blankOut = areaColors[localY * ThisEraseBoxWidth + localX];
                        }

                        areaColors[localY * ThisEraseBoxWidth + localX] = blankOut;
                    }
                }
            }

            eraseTex.SetPixels(ThisEraseBoxLeft, ThisEraseBoxTop, ThisEraseBoxWidth, ThisEraseBoxHeight, areaColors);
            eraseTex.Apply();
            // The next frame's stroke starts where this one ended, so fast moves still leave a
            // continuous line.
            from = to;

            if (!isClear && canClear) {
                checkClear();
            }
            else if (!isFill && canFill) {
                checkFill();
            }
        }
	}

    public void clearEraseTex() {
        Color c = new Color(1f, 1f, 1f, 0.002f);
        for (int y = 0; y < eraseTex.height; y++) {
            for (int x = 0; x < eraseTex.width; x++) {
                eraseTex.SetPixel(x, y, c);
            }
        }
        eraseTex.Apply();
    }

    public bool checkClear() {
        // Samples a grid stepping a tenth of each side: a 200 x 200 texture is tested at 0, 20,
        // ..., 180 on each axis, 100 points. Sides under 10 pixels give a step of 0.
        int w = (int) (eraseTex.width / 10f);
        int h = (int) (eraseTex.height / 10f);

        isClear = true;
        for (int x = 0; x < eraseTex.width; x += w) {
            for (int y = 0; y < eraseTex.height; y += h) {
                // Erased pixels have alpha 0.002, below the 0.02 threshold, so they count as
                // cleared.
                if (eraseTex.GetPixel(x, y).a > 0.02f) {
                    isClear = false;
                    return false;
                }
            }
        }

        this.clearEraseTex();
        Finish_Clear();
        return true;
    }

    public abstract bool Check_bool();
    public abstract void Finish_Fill();
    public abstract void Finish_Clear();

    public bool checkFill() {
        int w = (int)(eraseTex.width / 10f);
        int h = (int)(eraseTex.height / 10f);

        isFill = true;
        for (int x = 0; x < eraseTex.width; x += w) {
            for (int y = 0; y < eraseTex.height; y += h) {
                // A sample fails only where the cover is visible and eraseTex does not hold
                // exactly the same color; transparent cover areas are ignored.
                if (coverTex.GetPixel(x, y).a > 0.02f && eraseTex.GetPixel(x, y) != coverTex.GetPixel(x, y)) {
                    isFill = false;
                    return false;
                }
            }
        }

        eraseTex.SetPixels(coverTex.GetPixels());
        eraseTex.Apply();
        Finish_Fill();
        return true;
    }

    static Vector2 Normalize(Vector2 p) {
        float magnitude = p.magnitude;
        return p / magnitude;
    }

    /// <summary>
    /// Returns 360^-((d/R)^2.5 + 0.01) clamped to 0..1: about 0.94 at d = 0, falling to about
    /// 0.0026 at d = R.
    /// </summary>
    static float GaussFalloff(float distance, float inRadius) {
        return Mathf.Clamp01(Mathf.Pow(360.0f, -Mathf.Pow(distance / inRadius, 2.5f) - 0.01f));
    }

    /// <summary>
    /// Projects the point onto the unit direction and clamps to 0..length. For segment (0,0)-(10,0)
    /// and point (15,3) the projection is 15, clamped to 10, giving (10,0).
    /// </summary>
    static Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point) {
        var fullDirection = lineEnd - lineStart;
        // A zero-length segment, as when from equals to, returns lineStart, so the brush stamps a
        // plain circle.
        if (fullDirection.sqrMagnitude == 0f) return lineStart;
        var lineDirection = Normalize(fullDirection);
        var closestPoint = Vector2.Dot(point - lineStart, lineDirection) / Vector2.Dot(lineDirection, lineDirection);
        return lineStart + Mathf.Clamp(closestPoint, 0.0f, fullDirection.magnitude) * lineDirection;
    }
}
