using UnityEngine;

/// <summary>
/// Swings this object between two orientations, each given as the direction its up axis should
/// point. Start turns both directions into rotations from up and places the object at the stop
/// rotation. Update then slerps between the two with the same eased ping-pong as fxMove. The gizmo
/// draws both directions and the path between them on a unit sphere.
/// </summary>
public class fxRotate : MonoBehaviour {
    public Vector3 startRotation;
    public Vector3 stopRotation;
    public float timeToMove;

    private Quaternion startRot;
    private Quaternion stopRot;
    private float time = 0;

    public void OnDrawGizmos() {
        // The public fields are normalized in place here as well, so the editor keeps them as unit
        // vectors.
        startRotation.Normalize();
        stopRotation.Normalize();
        Vector3 pos = transform.position;
        Color c1 = Color.cyan;
        c1.a = 0.2f;
        Gizmos.color = c1;
        // Draws 100 faint dots, renormalized onto the unit sphere, to show the swing path.
        for (float t = 0; t < 1f; t += 0.01f) {
            Vector3 normal = Vector3.Lerp(startRotation, stopRotation, t).normalized;
            Gizmos.DrawSphere(pos + normal, 0.05f);
        }
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(pos, 1);

        Gizmos.color = Color.white;
        Gizmos.DrawLine(pos, startRotation + pos);
        Gizmos.DrawSphere(startRotation + pos, 0.1f);

        Gizmos.color = Color.red;
        Gizmos.DrawLine(pos, stopRotation + pos);
        Gizmos.DrawSphere(stopRotation + pos, 0.1f);
    }
    public void Start() {
        startRotation.Normalize();
        stopRotation.Normalize();
        // Each quaternion turns Vector3.up onto its direction, so a direction of up gives no
        // rotation.
        startRot = Quaternion.FromToRotation(Vector3.up, startRotation);
        stopRot = Quaternion.FromToRotation(Vector3.up, stopRotation);

        timeToMove = Mathf.Abs(timeToMove);

        // With timeToMove left at 0, the next Update sets f to 0 and the object stays at startRot.
        transform.rotation = stopRot;
    }
    public void Update() {
        // находим позицию между начальными точками.
        // учитывая время
        float f = 1f - Mathf.Sin(Mathf.PI * Mathf.PingPong(Time.time * timeToMove, 1f) + Mathf.PI / 2);
        f *= 0.5f;
        transform.rotation = Quaternion.Slerp(startRot, stopRot, f);
    }
}
