/// <summary>
/// Swings this object between two orientations, each given as the direction its up axis should
/// point. Start turns both directions into rotations from up and places the object at the stop
/// rotation. Update then slerps between the two with the same eased ping-pong as fxMove. The gizmo
/// draws both directions and the path between them on a unit sphere.
/// </summary>
public class fxRotate : UnityEngine.MonoBehaviour {
    public UnityEngine.Vector3 startRotation;
    public UnityEngine.Vector3 stopRotation;
    public float timeToMove;

    private UnityEngine.Quaternion startRot;
    private UnityEngine.Quaternion stopRot;
    private float time = 0;

    public void OnDrawGizmos() {
        // The public fields are normalized in place here as well, so the editor keeps them as unit
        // vectors.
        startRotation.Normalize();
        stopRotation.Normalize();
        UnityEngine.Vector3 pos = transform.position;
        UnityEngine.Color c1 = UnityEngine.Color.cyan;
        c1.a = 0.2f;
        UnityEngine.Gizmos.color = c1;
        // Draws 100 faint dots, renormalized onto the unit sphere, to show the swing path.
        for (float t = 0; t < 1f; t += 0.01f) {
            UnityEngine.Vector3 normal = UnityEngine.Vector3.Lerp(startRotation, stopRotation, t).normalized;
            UnityEngine.Gizmos.DrawSphere(pos + normal, 0.05f);
        }
        UnityEngine.Gizmos.color = UnityEngine.Color.blue;
        UnityEngine.Gizmos.DrawWireSphere(pos, 1);

        UnityEngine.Gizmos.color = UnityEngine.Color.white;
        UnityEngine.Gizmos.DrawLine(pos, startRotation + pos);
        UnityEngine.Gizmos.DrawSphere(startRotation + pos, 0.1f);

        UnityEngine.Gizmos.color = UnityEngine.Color.red;
        UnityEngine.Gizmos.DrawLine(pos, stopRotation + pos);
        UnityEngine.Gizmos.DrawSphere(stopRotation + pos, 0.1f);
    }
    public void Start() {
        startRotation.Normalize();
        stopRotation.Normalize();
        // Each quaternion turns Vector3.up onto its direction, so a direction of up gives no
        // rotation.
        startRot = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, startRotation);
        stopRot = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, stopRotation);

        timeToMove = UnityEngine.Mathf.Abs(timeToMove);

        // With timeToMove left at 0, the next Update sets f to 0 and the object stays at startRot.
        transform.rotation = stopRot;
    }
    public void Update() {
        // находим позицию между начальными точками.
        // учитывая время
        float f = 1f - UnityEngine.Mathf.Sin(UnityEngine.Mathf.PI * UnityEngine.Mathf.PingPong(UnityEngine.Time.time * timeToMove, 1f) + UnityEngine.Mathf.PI / 2);
        f *= 0.5f;
        transform.rotation = UnityEngine.Quaternion.Slerp(startRot, stopRot, f);
    }
}
