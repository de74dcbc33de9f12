/*
 * Pans the camera while the left mouse button is held. A press records the world point under the
 * cursor, and a coroutine then moves the camera each frame by the gap to the cursor's current
 * world point, clamped to x -1..9 and y -6..1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

public class MapDrag : GalradorBehavior
{
    public Camera cam;

    private Vector2 minPosition;
    private Vector2 maxPosition;
    private Vector3 dragOrigin;
    private bool isDragging;

    protected override void Start()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }

        // Thiết lập giới hạn kéo bản đồ
        minPosition = new Vector2(-1f, -6f);
        maxPosition = new Vector2(9f, 1f);
    }

    private void Update()
    {
        // Bắt đầu kéo bản đồ
        if (Input.GetMouseButtonDown(0))
        {
            dragOrigin = cam.ScreenToWorldPoint(Input.mousePosition);
            isDragging = true;
            StartCoroutine(DragMap());
        }

        // Kết thúc kéo bản đồ
        if (Input.GetMouseButtonUp(0))
        {
            // The coroutine loop tests this flag each time it resumes, so it ends on the next
            // frame after release.
            isDragging = false;
            StopCoroutine(DragMap());
        }
    }

    private IEnumerator DragMap()
    {

        while (isDragging)
        {
            // For example, an origin of (2,0) with the cursor now over world (1.5,0) gives a delta
            // of (0.5,0), which moves the camera right so the map follows the cursor left.
            Vector3 dragDelta = dragOrigin - cam.ScreenToWorldPoint(Input.mousePosition);
            Vector3 newPosition = cam.transform.position + dragDelta;

            // Giới hạn kéo bản đồ
            newPosition.x = Mathf.Clamp(newPosition.x, minPosition.x, maxPosition.x);
            newPosition.y = Mathf.Clamp(newPosition.y, minPosition.y, maxPosition.y);
            cam.transform.position = newPosition;
            // The origin must be read again after the move: the camera shift changes which world
            // point sits under the cursor, and without this the same delta would be applied again
            // every frame.
            dragOrigin = cam.ScreenToWorldPoint(Input.mousePosition);
            yield return null;
        }
    }
}
