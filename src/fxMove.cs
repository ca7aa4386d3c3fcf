/// <summary>
/// Moves the third child back and forth between the local positions of the first two children with
/// an eased ping-pong. The end points are read again every frame, so moving them in the scene takes
/// effect at once. Update needs at least three children, and the gizmo needs at least two.
/// </summary>
public class fxMove : UnityEngine.MonoBehaviour {
    public float timeToMove = 1;
    private UnityEngine.Vector3 startTr;
    private UnityEngine.Vector3 stopTr;

    public void OnDrawGizmos() {
        if (transform.GetChildCount() < 2) {
            return;
        }
        UnityEngine.Transform start = transform.GetChild(0);
        UnityEngine.Transform stop = transform.GetChild(1);
        UnityEngine.Gizmos.color = UnityEngine.Color.white;
        UnityEngine.Gizmos.DrawSphere(start.position, 0.1f);
        UnityEngine.Gizmos.color = UnityEngine.Color.red;
        UnityEngine.Gizmos.DrawSphere(stop.position, 0.1f);
    }

    public void Start() {
    }
    public void Update() {
        startTr = transform.GetChild(0).localPosition;
        stopTr = transform.GetChild(1).localPosition;
        // находим позицию между начальными точками.
        // учитывая время
        float f = 1f - UnityEngine.Mathf.Sin(UnityEngine.Mathf.PI * UnityEngine.Mathf.PingPong(UnityEngine.Time.time * timeToMove, 1f) + UnityEngine.Mathf.PI / 2);
        f *= 0.5f;
        transform.GetChild(2).localPosition = UnityEngine.Vector3.Lerp(startTr, stopTr, f);
    }
}
