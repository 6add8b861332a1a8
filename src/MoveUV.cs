/*
 * Scrolls a mesh's texture coordinates every frame at speedX and speedY units per second.
 */
using UnityEngine;

public class MoveUV : MonoBehaviour
{
    private Mesh myMesh;
    public float speedX;
    public float speedY;

    private float mX;
    private float mY;

    void Awake()
    {
        // MeshFilter.mesh gives this renderer its own mesh instance, so other objects sharing the
        // asset are not scrolled.
        myMesh = gameObject.GetComponent<MeshFilter>().mesh;
    }

    void Update()
    {
        MoveUVHandle(myMesh);
    }

    public void MoveUVHandle(Mesh mMesh)
    {
        Vector2[] uv = null;
        if (uv == null)
        { uv = mMesh.uv; }

        Vector2[] newUVs = new Vector2[uv.Length];

        for (int i = 0; i < uv.Length; ++i)
        {
            // Offsets scale with frame time: a speedX of 0.5 moves U by 0.5 per second whatever
            // the frame rate.
            newUVs[i] = new Vector2(uv[i].x + speedX * Time.deltaTime, uv[i].y + speedY * Time.deltaTime);
        }
        mMesh.uv = newUVs;
    }
}
