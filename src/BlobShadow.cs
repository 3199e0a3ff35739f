/*
 * Sizes and orients a Projector as a flat shadow under its parent. Setting size turns a width and
 * depth, scaled by the object's world scale, into the projector's orthographic size and aspect
 * ratio. Start applies editSize once, and the editor applies it again every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlobShadow : MonoBehaviour
{
    [SerializeField]
    private Vector2 editSize = Vector2.zero;
    
    private Vector2 _size = Vector2.zero;
    public Vector2 size {
        set {
            _size = value;
            
            Projector p = GetComponent<Projector>();
            p.orthographicSize = _size.y * transform.lossyScale.z;
            p.aspectRatio = _size.x * transform.lossyScale.x / p.orthographicSize;
        }
    }

    
    // Use this for initialization
    void Start ()
    {
        size = editSize;
    }

    void Update() {
        // Tilts the projector 90 degrees about X so it faces straight down, and copies only the
        // parent's yaw.
        transform.rotation = Quaternion.Euler(90, transform.parent.rotation.eulerAngles.y, 0);
        
        if(!Application.isPlaying) {
            size = editSize;
        }
    }
}
