using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Flood fills work on the array from GetPixels and write it back with SetPixels. Apply is not
/// called here.
/// </summary>
public static class TextureExtension
{
  // struct for storing position of the pixel
  public struct Point
  {
    public short x;
    public short y;
    
    public Point (short aX, short aY)
    {
      x = aX;
      y = aY;
    }

    public Point (int aX, int aY) : this ((short)aX, (short)aY)
    {
    }
  }
  
  /// <summary>
  /// Queue based flood fill algorithm
  /// </summary>
  /// <param name="aTex">A target texture.</param>
  /// <param name="aX">pixel x to start fill from</param>
  /// <param name="aY">pixel y to start fill from</param>
  /// <param name="aFillColor">color used to fill area</param>
  /// <param name="tolerance">tolerance in % of accuracy to fill neighbour pixel</param>
  public static void FloodFillArea (this Texture2D aTex, int aX, int aY, Color aFillColor, float tolerance)
  {
    // Tolerance is given in percent, e.g. 10 becomes 0.1.
    float threshold = tolerance / 100;
    int w = aTex.width;
    int h = aTex.height;
    Color[] aImage = aTex.GetPixels ();
    
    // The seed index is aX + aY * w, e.g. (3,2) at width 100 gives 203. The seed must lie inside
    // the texture.
    Color targetColor = aImage [aX + aY * w];
    
    Queue<Point> queue = new Queue<Point> ();
    queue.Enqueue (new Point (aX, aY));
    while (queue.Count > 0) {
      Point point = queue.Dequeue ();
      
      // move to the east
      for (int x = point.x; x < w; x++) {
        Color color = aImage [x + point.y * w];
        
        if (!ColorTest (targetColor, color, threshold))
          break;
          
        // check if pixel is filled
        if (color == aFillColor)
          break;
          
        // set color
        aImage [x + point.y * w] = aFillColor;

        // north
        if (point.y + 1 < h) {
          // Adding w moves one row up (y + 1) in GetPixels order; subtracting w moves one row
          // down.
          color = aImage [x + point.y * w + w];
          if (ColorTest (targetColor, color, threshold) && color != aFillColor)
            queue.Enqueue (new Point (x, point.y + 1));
        }
        
        // south
        if (point.y - 1 >= 0) {
          color = aImage [x + point.y * w - w];
          if (ColorTest (targetColor, color, threshold) && color != aFillColor)
            queue.Enqueue (new Point (x, point.y - 1));
        }
      }
      
      // move to the west
      for (int x = point.x - 1; x >= 0; x--) {
        Color color = aImage [x + point.y * w];

        if (!ColorTest (targetColor, color, threshold))
          break;
          
        // check if pixel is filled
        if (color == aFillColor)
          break;
          
        // set color
        aImage [x + point.y * w] = aFillColor;
        
        // north
        if (point.y + 1 < h) {
          color = aImage [x + point.y * w + w];
          if (ColorTest (targetColor, color, threshold) && color != aFillColor)
            queue.Enqueue (new Point (x, point.y + 1));
        }

        // south
        if (point.y - 1 >= 0) {
          color = aImage [x + point.y * w - w];
          if (ColorTest (targetColor, color, threshold) && color != aFillColor)
            queue.Enqueue (new Point (x, point.y - 1));
        }
      }
    }
    aTex.SetPixels (aImage);
  }
    
  /// <summary>
  /// Queue based flood fill algorithm
  /// </summary>
  /// <param name="aTex">A target texture.</param>
  /// <param name="aX">pixel x to start fill from</param>
  /// <param name="aY">pixel y to start fill from</param>
  /// <param name="aFillColor">color used to fill area.</param>
  /// <param name="aBorderColor">border color restricting filling.</param>
  public static void FloodFillBorder (this Texture2D aTex, int aX, int aY, Color aFillColor, Color aBorderColor)
  {
    int w = aTex.width;
    int h = aTex.height;
    Color[] aImage = aTex.GetPixels ();
    // Visited map with one byte per pixel. This fill stops at visited pixels or at borderColor,
    // whatever the start colour is.
    byte[] aMapImage = new byte[aImage.Length];
    
    Color borderColor = aBorderColor;
    
    Queue<Point> queue = new Queue<Point> ();
    queue.Enqueue (new Point (aX, aY));
    while (queue.Count > 0) {
      Point point = queue.Dequeue ();
      
      // move to the east
      for (int x = point.x; x < w; x++) {
        // Every pixel not equal to borderColor is filled, whatever its own colour.
        if (aMapImage[ x + point.y * w] > 0 || aImage [x + point.y * w] == borderColor)
          break;
        
        aImage [x + point.y * w] = aFillColor;
        aMapImage[x + point.y * w] = 1;
        
        if (point.y + 1 < h) {
          if (aMapImage[x + point.y * w + w] == 0 && aImage [x + point.y * w + w] != borderColor)
            queue.Enqueue (new Point (x, point.y + 1));
        }
        if (point.y - 1 >= 0) {
          if (aMapImage[x + point.y * w - w] == 0 && aImage [x + point.y * w - w] != borderColor)
            queue.Enqueue (new Point (x, point.y - 1));
        }
      }
      
      // move to the west
      for (int x = point.x - 1; x >= 0; x--) {
        if (aMapImage[ x + point.y * w] > 0 || aImage [x + point.y * w] == borderColor)
          break;
        
        aImage [x + point.y * w] = aFillColor;
        aMapImage[x + point.y * w] = 1;

        if (point.y + 1 < h) {
          if (aMapImage[x + point.y * w + w] == 0 && aImage [x + point.y * w + w] != borderColor)
            queue.Enqueue (new Point (x, point.y + 1));
        }
        if (point.y - 1 >= 0) {
          if (aMapImage[x + point.y * w - w] == 0 && aImage [x + point.y * w - w] != borderColor)
            queue.Enqueue (new Point (x, point.y - 1));
        }
      }
    }
    aTex.SetPixels (aImage);
  }

  /// <summary>
  /// Color comparison with tolerance
  /// </summary>
  /// <returns><c>true</c> if color is similar; otherwise, <c>false</c>.</returns>
  /// <param name="c1">color 1.</param>
  /// <param name="c2">color 2.</param>
  /// <param name="tol">color tolerance.</param>
  public static bool ColorTest (Color c1, Color c2, float tol)
  {
    // Mean channel difference, divided by 255 and scaled by 100. E.g. differences of 0.3, 0 and 0
    // give about 0.039.
    float rD = Mathf.Abs (c1.r - c2.r);
    float gD = Mathf.Abs (c1.g - c2.g);
    float bD = Mathf.Abs (c1.b - c2.b);

    float rs = rD / 255;
    float gs = gD / 255;
    float bs = bD / 255;
    
    float result = (((rs + gs + bs) / 3) * 100);
    
    // A result above tol counts as different, so a tolerance of 0 fills only the seed's exact
    // colour.
    if (result > tol)
      return false;
    else
      return true;
  }
}
