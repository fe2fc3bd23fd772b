/*
 * Static helpers that push the 2D rigidbodies found by an overlap circle. Each applies an impulse
 * along the line through the centre, with strength Force divided by distance, so Force 10 at
 * distance 2 gives 5. CircleExplosion pushes outward on all layers and, 0.1 seconds later,
 * destroys any constructions and enemies it hit. CircleForce pushes outward and
 * CircleExplosionReverse pulls inward, both limited to mask.
 */
using UnityEngine;

public class Explosion
{
  public static void CircleExplosion(Vector2 position, float Radius, float Force)
  {
    var colliders = Physics2D.OverlapCircleAll(position, Radius);
    var k = colliders.Length;
    for (int i = 0; i < k; i++)
    {
      var rb = colliders[i].GetComponent<Rigidbody2D>();
      // Bodies exactly at the centre are skipped, because their direction is undefined and the
      // division would be by zero.
      if (rb != null && Vector2.Distance(rb.position, position) != 0.0f)
      {
        float dirX = rb.position.x - position.x;
        float dirY = rb.position.y - position.y;

        rb.AddForce(new Vector2(dirX, dirY).normalized * (Force/Vector2.Distance(rb.position,position)),ForceMode2D.Impulse);

        var construction = colliders[i].GetComponent<Construction>();
        var enemy = colliders[i].GetComponent<Enemy>();
        if (construction != null)
        {
          // Destruction goes through Invoke, so it follows the impulse and Construction.hit can
          // see that it is pending.
          construction.Invoke("Destruct",0.1f);
        }
        if (enemy != null)
        {
          enemy.Invoke("Die",0.1f);
        }
      }
    }
  }

  public static void CircleForce(Vector2 position, float Radius, float Force, LayerMask mask)
  {
    var colliders = Physics2D.OverlapCircleAll(position, Radius, mask);
    var k = colliders.Length;
    for (int i = 0; i < k; i++)
    {
      var rb = colliders[i].GetComponent<Rigidbody2D>();
      if (rb != null && Vector2.Distance(rb.position, position) != 0.0f)
      {
        float dirX = rb.position.x - position.x;
        float dirY = rb.position.y - position.y;

        rb.AddForce(new Vector2(dirX, dirY).normalized * (Force / Vector2.Distance(rb.position, position)), ForceMode2D.Impulse);
      }
    }
  }

  public static void CircleExplosionReverse(Vector2 position, float Radius, float Force, LayerMask mask)
  {
    var colliders = Physics2D.OverlapCircleAll(position, Radius,mask);
    var k = colliders.Length;
    for (int i = 0; i < k; i++)
    {
      var rb = colliders[i].GetComponent<Rigidbody2D>();
      if (rb != null && Vector2.Distance(rb.position, position) != 0.0f)
      {
        // The direction is reversed here and points from the body toward the centre.
        float dirX = -rb.position.x + position.x;
        float dirY = -rb.position.y + position.y;

        rb.AddForce(new Vector2(dirX, dirY).normalized * (Force / Vector2.Distance(rb.position, position)), ForceMode2D.Impulse);
      }
    }
  }
}
