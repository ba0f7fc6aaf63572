/*
 * Loads an image and a page of text from the web. The image goes onto the cube's shared material
 * once fully loaded. The text goes into LoadedText by property name, and OnGUI draws it.
 */
using UnityEngine;

using jaldatec.net;
using jaldatec.events;

public class NetExample01 : MonoBehaviour
{
    public Texture2D LoadedTexture;
    public Font TextFont;

    public MeshRenderer Cube;
    
    [SerializeField]private string m_loadedText;
    /// <summary>
    /// This setter is the target of Web.Set by name. It stores the value and logs it.
    /// </summary>
    public string LoadedText
    {
        set
        { 
            HKDebug.Log("Loaded Text:\n" + (this.m_loadedText = value));
        }
    }    
    
    void Start()
    {
        Web.Load<Texture2D>("http://unity3d.com/profiles/unity3d/themes/unity/images/assets/backgrounds/thankyou.jpg", this.OnTextureLoad);
        Web.Set<string>(this, "LoadedText", "http://unity3d.com");
    }

    void OnTextureLoad(Texture2D p_texture, float p_progress, string p_error)
    {
        HKDebug.Log("Texture2D> Progress: " + p_progress);

        // The callback may run several times with partial progress. The texture is applied only at
        // 1, and since the material is shared, every renderer using it changes.
        if (p_progress >= 1f)
        {
            this.LoadedTexture = p_texture;
            this.Cube.sharedMaterial.mainTexture = p_texture;
        }
    }

    void OnGUI()
    {
        GUIStyle bodyStyle = GUI.skin.label; 
        bodyStyle.font = this.TextFont;
        bodyStyle.fontSize = 10;
        GUILayout.Label(m_loadedText, bodyStyle);
    }
}
