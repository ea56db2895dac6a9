/*
 * Loads every texture in the Textures resources folder at Start and puts a random one on the
 * material's _Diffuse property, then picks again on each mouse click.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour
{
    //have a random material on level load

    Object[] textures;
    Renderer giftRenderer;
    Texture texture;

    void Start()
    {
        textures = Resources.LoadAll("Textures", typeof(Texture));
        giftRenderer = GetComponent<Renderer>();
        // With int arguments, Random.Range excludes its maximum, so the index runs from 0 to
        // Length - 1.
        Texture texture = (Texture)textures[Random.Range(0, textures.Length)];
        giftRenderer.material.SetTexture("_Diffuse", texture);


    }

    private void OnMouseDown()
    {
        Texture texture = (Texture)textures[Random.Range(0, textures.Length)];
        giftRenderer.material.SetTexture("_Diffuse", texture);
    }
}
