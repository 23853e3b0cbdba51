using UnityEngine;

public class semaforoController : MonoBehaviour {
    /// <summary>
    /// True means red. Cars stop at nodes linked to this light.
    /// </summary>
    public bool Gorri;
    private Material m_Material;

    // Start is called before the first frame update
    void Start() {
        m_Material = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update() {
        // The texture is loaded by path every frame, so both images must stay under
        // Resources/Images/trafficController with these names.
        if (Gorri) {
            m_Material.SetTexture("_MainTex", Resources.Load<Texture2D>("Images/trafficController/luzRoja2"));
        } else {
            m_Material.SetTexture("_MainTex", Resources.Load<Texture2D>("Images/trafficController/luzVerde2"));
        }
    }

    public void restartSemaforo() {
        Gorri = false;
    }
}
