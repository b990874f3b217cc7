/*
 * Hides a set of sprites and text meshes at start, then shows them all when an object tagged
 * Player enters this trigger. The object carrying this script is then destroyed, so the reveal
 * happens once.
 */
using UnityEngine;

public class MyActivator : MonoBehaviour
{
    public SpriteRenderer[] sprites;
    public TextMesh[] texts;

    // Start is called before the first frame update
    void Start()
    {
        foreach (SpriteRenderer sprt in sprites)
        {
            sprt.enabled = false;
        }

        foreach (TextMesh tm in texts)
        {
            // Only alpha is set to zero, so each text keeps its RGB colour for when it is shown
            // again.
            tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, 0);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            foreach (SpriteRenderer sprt in sprites)
            {
                sprt.enabled = true;
            }

            foreach (TextMesh tm in texts)
            {
                tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, 1);
            }

            // Destroying this object ends further trigger callbacks, which makes the reveal
            // one-shot.
            Destroy(this.gameObject);
        }
    }
}
