/*
 * Shows only the saved character and puts its texture on the shared material as both main texture
 * and emission map; characters and charSprites share the index.
 */
using UnityEngine;

public class InGameCharacterSelect : MonoBehaviour
{
    public GameObject[] characters;
    public Material charMaterial;
    public Texture[] charSprites;
    int index;
    void OnEnable()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(false);
        }
        index = SaveManager.Instance.state.characterSelected;
        characters[index].SetActive(true);
        charMaterial.mainTexture = charSprites[index];
        charMaterial.SetTexture("_EmissionMap", charSprites[index]);
    }
}
