/*
 * Visual tile for one Field of the puzzle map, taken from a pool and reused. Init binds the tile
 * to a Field, links the Field back to it, copies its durability and sets the sprite through
 * Restart. Player movement, undo and solution display call into the tile to update durability,
 * visited state, sprite role, animations and the map layer counter. Neighbour links are set from
 * outside. The direction getters skip over tiles that are not Path, so a swipe lands on the next
 * Path tile in that direction.
 */
using Unravel;
using UnityEngine;

public class VisualField : PoolingObject<VisualField>
{
    [SerializeField]
    private float defaultScale = 0.6f;

    [SerializeField]
    private GameObject arrowPrefab;

    [SerializeField]
    private FieldSprite fieldSprite;

    [SerializeField]
    private FieldTransformAnimations fieldAnimations;

    /// <summary>
    /// Raw neighbour links, assigned from outside and cleared by Remove.
    /// </summary>
    private VisualField left;
    private VisualField right;
    private VisualField up;
    private VisualField down;

    private Field field;
    private MapLayersController layerController;
    private Trace trail;
    private GameObject arrow;

    public System.Random RandomGenerator { get { return fieldSprite.RandomGenerator; } }

    public Field Field { get { return field; } }
    /// <summary>
    /// Durability copied from the Field at Init; leaving the tile decrements it and undoing an
    /// entry increments it again.
    /// </summary>
    public int Durable { get; private set; }
    public bool PlayerOnThisField { get; private set; }
    public Trace Trail { get { return trail; } }
    public FieldSprite FieldSprite { get { return fieldSprite; } }

    public VisualField Left
    {
        get
        {
            // A non-Path neighbour is skipped by recursing in the same direction, so a non-Path
            // tile between two Path tiles is stepped over. The getter returns null if the chain
            // ends first.
            if (left == null || left.field.State == State.Path)
            {
                return left;
            }

            return left.Left;
        }
        set
        {
            left = value;
        }
    }
    public VisualField Right
    {
        get
        {
            if (right == null || right.field.State == State.Path)
            {
                return right;
            }

            return right.Right;
        }
        set
        {
            right = value;
        }
    }
    public VisualField Up
    {
        get
        {
            if (up == null || up.field.State == State.Path)
            {
                return up;
            }

            return up.Up;
        }
        set
        {
            up = value;
        }
    }
    public VisualField Down
    {
        get
        {
            if (down == null || down.field.State == State.Path)
            {
                return down;
            }

            return down.Down;
        }
        set
        {
            down = value;
        }
    }

    /// <summary>
    /// Follows the Field's solution chain; null when the Field has no next.
    /// </summary>
    public VisualField Next { get { return Field.Next != null ? Field.Next.Visual : null; } }

    public void Init(int seed, Field field, MapLayersController layerController)
    {
        // Scale and the player flag are reset because a pooled object may keep state from an
        // earlier use.
        this.transform.localScale = Vector3.one * defaultScale;
        this.PlayerOnThisField = false;
        this.layerController = layerController;

        this.field = field;
        field.SetVisualField(this);
        this.Durable = field.Durable;

        //adjust visual appearance
        fieldSprite.Init(seed, layerController);
        fieldAnimations.Init(defaultScale);

        // Restart picks the sprite role, so it needs the Field and the sprite set up first.
        Restart();
    }

    public void SetTrace(Trace trace)
    {
        trail = trace;
    }

    public void RemoveTrail()
    {
        if (trail != null)
        {
            // The trail goes back to its pool and the reference is cleared, so a second call does
            // nothing.
            trail.ReturnToPool();
            trail = null;
        }
    }

    public void Remove()
    {
        RemoveTrail();
        Destroy(arrow);

        // Clearing the neighbour links keeps a reused tile from pointing at tiles of a previous
        // map.
        left = null;
        right = null;
        up = null;
        down = null;
    }

    public FieldTransformAnimations GetAnimationController()
    {
        return fieldAnimations;
    }

    public void Hide()
    {
        fieldAnimations.Hide();
    }

    public void StartLoopBlink(float delay)
    {
        // The start tile is left out of loop blinking, both when blinking starts and when it ends.
        if (Field.State != State.Start)
        {
            fieldAnimations.StartLoopBlink(delay);
        }
    }

    public void EndLoopBlink()
    {
        if (Field.State != State.Start)
        {
            fieldAnimations.EndLoopBlink();
        }
    }

    public Color GetFieldNormalColor()
    {
        return fieldSprite.NormalColor;
    }

    public Color GetFieldVisitedColor()
    {
        return fieldSprite.VisitedColor;
    }

    /// <summary>
    /// This goes through the skipping getters, so the result is the next Path tile in the swipe
    /// direction, or null.
    /// </summary>
    public VisualField GetField(SwipeDirection direction)
    {
        switch (direction)
        {
            case SwipeDirection.Left: return this.Left;
            case SwipeDirection.Right: return this.Right;
            case SwipeDirection.Up: return this.Up;
            case SwipeDirection.Down: return this.Down;
            default: return null;
        }
    }

    public void ShowSolution()
    {
        // Only Path tiles show solution marks: an arrow toward the next tile, or the end marker on
        // the last tile.
        if (field.State == State.Path)
        {
            if (field.Next != null)
            {
                ShowArrow(LevelUtilities.GetSwipeDirection(Field.ID, Field.Next.ID));
            }
            else
            {
                fieldSprite.SetAsEnd();
            }
        }
    }

    public void OnPlayerExit()
    {
        this.PlayerOnThisField = false;
        // Leaving the tile uses up one durability point and marks the Field as visited.
        this.Durable--;

        this.Field.SetAsVisited();

        fieldAnimations.OnPlayerExit();
    }

    public void OnPlayerEnter(VisualField from, bool useAnimation)
    {
        // Each entry raises the layer counter and OnUndoExit lowers it, so entries and undos stay
        // paired.
        this.layerController.IncrementLayer();
        this.PlayerOnThisField = true;

        fieldSprite.OnPlayerEnter(from, this, useAnimation);
        fieldAnimations.OnPlayerEnter();
    }

    public void OnUndoExit()
    {
        this.layerController.DecrementLayer();
        this.PlayerOnThisField = false;

        Restart();

        fieldAnimations.OnPlayerExit();
    }

    public void OnUndoEnter()
    {
        this.PlayerOnThisField = true;
        // Undo reverses OnPlayerExit: durability goes back up and the Field is reset.
        this.Durable++;

        this.field.Restart();

        fieldAnimations.OnPlayerEnter();
    }

    private bool IsNext(VisualField field)
    {
        if (field == null)
            return false;

        return field.Field == this.Field.Next;
    }

    private void Restart()
    {
        // A nonzero PathIndex shows the tile with a role: index 1 is the start, and a tile with no
        // Next is the end. Otherwise the tile is hidden only once its durability reaches 0.
        if (field.PathIndex != 0)
        {
            this.gameObject.SetActive(true);
            fieldSprite.Show();

            if (field.PathIndex == 1)
            {
                fieldSprite.SetAsStart();
            }
            else
            {
                if (Field.Next == null)
                {
                    fieldSprite.SetAsEnd();
                }
                else
                {
                    fieldSprite.SetAsNormal();
                }
            }
        }
        else
        {
            if (field.Durable == 0)
            {
                fieldSprite.Hide();
            }
        }
    }

    public void EraseTrail(bool useAnimation)
    {
        // The trail erases itself, with or without animation, and the reference is dropped.
        trail.Erase(useAnimation);
        trail = null;
    }

    private void ActivateIfAvailable(MeshRenderer obj, bool value)
    {
        if (obj != null)
            obj.gameObject.SetActive(value);
    }

    /// <summary>
    /// The arrow is parented to the tile so it moves and scales with it, and replaces one shown
    /// before. The grid lies in the XZ plane, so screen up maps to +Z (forward).
    /// </summary>
    private void ShowArrow(SwipeDirection direction)
    {
        Destroy(arrow);
        GameObject o = arrow = GameObject.Instantiate(arrowPrefab);
        // The position is set in world space before parenting, so the arrow keeps the tile's
        // centre.
        o.transform.position = this.transform.position;
        o.transform.SetParent(this.transform);

        switch (direction)
        {
            case SwipeDirection.Left: o.transform.rotation = Quaternion.LookRotation(Vector3.left); break;
            case SwipeDirection.Right: o.transform.rotation = Quaternion.LookRotation(Vector3.right); break;
            case SwipeDirection.Up: o.transform.rotation = Quaternion.LookRotation(Vector3.forward); break;
            case SwipeDirection.Down: o.transform.rotation = Quaternion.LookRotation(Vector3.back); break;
        }
    }

    private void OnDrawGizmos()
    {
        if (field != null)
        {
            // Editor gizmo lines run from each Path tile to the Path neighbours found by the
            // skipping getters.
            if (field.State == State.Path)
            {
                Gizmos.color = Color.yellow;

                TryDrawLineTo(Right);
                TryDrawLineTo(Left);
                TryDrawLineTo(Up);
                TryDrawLineTo(Down);
            }
        }
    }

    private void TryDrawLineTo(VisualField field)
    {
        if (field != null)
        {
            Gizmos.DrawLine(this.transform.position, field.transform.position);
        }
    }
}
