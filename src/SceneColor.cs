using UnityEngine;

/// <summary>
/// Colours the scene's materials. The menu starts with the first colour and each level up moves to
/// the next one, in turn.
/// </summary>
public class SceneColor : MonoBehaviour
{
    public static SceneColor instance;

    public Color[] colors;
    public Material[] materials;

    int index;

    void Awake()
    {
        instance = this;
    }

    public void SetScene()
    {
        index = 0;
        SetColor();
    }

    public void ChangeColor()
    {
        index = (index + 1) % colors.Length;
        SetColor();
    }

    void SetColor()
    {
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].color = colors[index];
        }
    }
}
