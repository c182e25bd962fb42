/*
 * Builds a sprite from the same texture region with its width and height scaled by w and h.
 */
using UnityEngine;

public class SpriteCutter {
    public static Sprite Cut(Sprite input,float w,float h,Vector2 pivot){
        Texture2D texture = input.texture;
        Rect rect = input.textureRect;
        rect.width*=w;
        rect.height*=h;
        return Sprite.Create(texture,rect,pivot);
    }
}
