/*
 * Holds the visual side of one level and prepares it for reuse. Callers hand it the field grid,
 * frame and player imitation through setters. It parents each field under contentHolder and shifts
 * the fields by a centering offset. It then runs per-field actions such as solution, hide, blink
 * and trails across every row. SetFields must come before SetCenterOffset, ShowSolution and the
 * loop methods, because fields is null until then. Remove undoes any sorting raise, returns the
 * pooled parts and itself, and resets the transform.
 */
using Unravel;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a level index with a seed string, marked Serializable so Unity can store it.
/// </summary>
[Serializable]
public class FixedLevel
{
    public int  index;
    public string seed;
}

public class VisualLevel : PoolingObject<VisualLevel>, LevelVisualFieldsProvider
{
    [SerializeField] private FieldsPulse  fieldsPulse;
    [SerializeField] private Transform    contentHolder;
    [SerializeField] private LevelInputModule inputModule;
    [SerializeField] private LevelAnimations   levelAnimations;
    [SerializeField] private GalleryScaler_TV galleryScaler_TV;
    
    
    /// <summary>
    /// Rows of fields, null before SetFields and again after Remove.
    /// </summary>
    private List<List<VisualField>> fields;
    private VisualField startField;
    private VisualField endField;
    
    
    private Level level;
    
    private Vector3  centerOffset;
    private PictureFrame     frame;
    private PlayerImitation  playerImitation;
    /// <summary>
    /// True while the +200 sorting offset is applied, so Remove takes it back exactly once.
    /// </summary>
    private bool wasLayerChanged;

    public List<List<VisualField>> Fields => fields;
    public VisualField StartField => startField;
    public VisualField EndField => endField;

    public FieldsPulse FieldsPulse => fieldsPulse;
    public LevelInputModule InputModule => inputModule;
    public LevelAnimations Animations => levelAnimations;
    public Transform ContentHolder => contentHolder;
    public PictureFrame PictureFrame => frame;
    public GalleryScaler_TV GalleryScaler_TV => galleryScaler_TV;


    public void Init(Level level, PlayerAvailableMovesProvider player)
    {
        this.level = level;

        fieldsPulse.Init(this, player);
        inputModule.Init(level);
    }
    
    public void SetFields(List<List<VisualField>> visualFields, VisualField startField, VisualField endField)
    {
        fields = visualFields;
        this.startField = startField;
        this.endField = endField;

        foreach (var row in fields)
            foreach (var field in row)
                field.transform.SetParent(contentHolder);
        
    }

    public void SetFrame(PictureFrame frame) => this.frame = frame;
    public void SetPlayerImitation(PlayerImitation playerImitation) => this.playerImitation = playerImitation;
    /// <summary>
    /// The offset is added to the current local positions rather than set, so two calls with
    /// (1,0,0) move a field from x=0 to x=2.
    /// </summary>
    public  void SetCenterOffset(Vector3 offset)
    {
        centerOffset = offset;
        
        foreach (var row in fields)
            foreach (var field in row)
                field.transform.localPosition += centerOffset;
    }
    public void SetPosition(Vector3 position) => transform.localPosition = position;

    public void ShowSolution()
    {
        foreach (var row in fields)
            foreach (var field in row)
                field.ShowSolution();
    }

    /// <summary>
    /// Counts fields whose Durable is above zero; for example, durabilities 0, 2 and 1 give 2.
    /// </summary>
    public int ExistingFieldsOnLevel()
    {
        int exsisting = 0;
        foreach (var row in Fields)
            foreach (var field in row) exsisting += field.Durable > 0 ? 1 : 0;
        return exsisting;
    }

    public void Hide()
    {
        foreach (var row in Fields)
            foreach (var field in row)
                field.Hide();
    }

    public void LoopBlink(float delay)
    {
        foreach (var row in Fields)
            foreach (var field in row)
                field.StartLoopBlink(delay);
    }

    public void EndLoopAnimation()
    {
        foreach (var row in Fields)
            foreach (var field in row)
                field.EndLoopBlink();
    }
    
    /// <summary>
    /// Sorting order is restored before any pooled parts are returned, so renderers still under
    /// this object lose the +200 they gained.
    /// </summary>
    public void Remove()
    {
        if (wasLayerChanged)
        {
            ChangeAllChildsOrderInLayer(-200);
            wasLayerChanged = false;
        }

        if (PlatformRecognition.IsTV) galleryScaler_TV.Disable();
            
        levelAnimations.Restart();
        
        // Clears any movement made through SetPosition before the object goes back to the pool.
        transform.position = Vector3.zero;

        if (frame != null)
        {
            frame.ReturnToPool();
            frame = null;
        }
        
       
        
        // Skipped when SetFields never ran; each field is removed and then pooled before the list
        // is emptied.
        if (fields != null)
        {
            foreach (var row in fields)
                foreach (var field in row)
                {
                    field.Remove();
                    field.ReturnToPool();
                }
            
            fields.Clear();
            fields = null;
        }

        if (playerImitation != null)
        {
            playerImitation.ReturnToPool();
            playerImitation = null;
        }
        
        ReturnToPool();

        // Scale is reset even after ReturnToPool, so the next user starts at unit scale.
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Adds 200 to the order of every child sprite renderer and mesh text, and sets the flag that
    /// Remove checks.
    /// </summary>
    public void IncreaseOrderInLayer()
    {
        wasLayerChanged = true;
        ChangeAllChildsOrderInLayer(200);
    }
    
    /// <summary>
    /// Needs fields to be set, since this loop has no null check.
    /// </summary>
    public void ClearCurrentTrails()
    {
        foreach (var row in fields)
            foreach (var field in row) field.RemoveTrail();
    }

    /// <summary>
    /// Sprite renderers and mesh texts shift even when inactive, so Remove takes back what the
    /// raise gave.
    /// </summary>
    private void ChangeAllChildsOrderInLayer(int difference)
    {
        // Passing true includes inactive children in the search.
        foreach (SpriteRenderer render in gameObject.GetComponentsInChildren<SpriteRenderer>(true))
            render.sortingOrder += difference;
        
        foreach (var meshText in gameObject.GetComponentsInChildren<MeshTextOrderInLayer>(true))
            meshText.SetLayer(meshText.CurrentLayer + difference);
    }
}
