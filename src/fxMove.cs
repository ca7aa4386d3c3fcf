using UnityEngine;

/// <summary>
/// Moves the third child back and forth between the local positions of the first two children with
/// an eased ping-pong. The end points are read again every frame, so moving them in the scene takes
/// effect at once. Update needs at least three children, and the gizmo needs at least two.
/// </summary>
public class fxMove : MonoBehaviour {
    public float timeToMove = 1;
    private Vector3 startTr;
    private Vector3 stopTr;

    public void OnDrawGizmos() {
        if (transform.GetChildCount() < 2) {
            return;
        }
        Transform start = transform.GetChild(0);
        Transform stop = transform.GetChild(1);
        Gizmos.color = Color.white;
        Gizmos.DrawSphere(start.position, 0.1f);
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(stop.position, 0.1f);
    }

    public void Start() {
    }
    public void Update() {
        startTr = transform.GetChild(0).localPosition;
        stopTr = transform.GetChild(1).localPosition;
        // находим позицию между начальными точками.
        // учитывая время
        float f = 1f - Mathf.Sin(Mathf.PI * Mathf.PingPong(Time.time * timeToMove, 1f) + Mathf.PI / 2);
        f *= 0.5f;
        transform.GetChild(2).localPosition = Vector3.Lerp(startTr, stopTr, f);
    }
}
