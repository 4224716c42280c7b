/*
 * Animates a circular iris mask on a UI Graphic through its own material copy. Update sends
 * radius, softness, colour, screen aspect and a fixed centre to the material every frame, so the
 * coroutines only need to change radius. CloseIris shrinks the circle to pauseRadius, holds for
 * pauseDuration, then shrinks it to endRadius; OpenIris grows it straight to endRadius. Each call
 * first stops any running animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Graphic))]
public class IrisMaskController : MonoBehaviour
{
    public IrisMaskController iris;

    [Header("Paramètres")]
    [Range(0f, 2f)] public float radius = 0.6f;
    [Range(0f, 0.5f)] public float softness = 0.02f;
    public Color outsideColor = Color.black;

    [Header("Iris Pause")]
    public float pauseRadius = 0.2f;
    public float pauseDuration = 1f;

    private static readonly int _RadiusID = Shader.PropertyToID("_Radius");
    private static readonly int _SoftID = Shader.PropertyToID("_Softness");
    private static readonly int _CenterID = Shader.PropertyToID("_Center");
    private static readonly int _ColorID = Shader.PropertyToID("_Color");
    private static readonly int _AspectID = Shader.PropertyToID("_Aspect");

    private Material _mat;
    private Graphic _graphic;

    void Awake()
    {
        _graphic = GetComponent<Graphic>();
        // The shared material is copied so that property changes affect only this Graphic.
        _mat = new Material(_graphic.material);
        _graphic.material = _mat;
    }

    void OnDestroy()
    {
        // The copy belongs to this component, so it goes with it.
        Destroy(_mat);
    }

    void Update()
    {
        float aspect = (float)Screen.width / Screen.height;
        _mat.SetFloat(_AspectID, aspect);

        _mat.SetFloat(_RadiusID, radius);
        _mat.SetFloat(_SoftID, softness);
        _mat.SetColor(_ColorID, outsideColor);

        _mat.SetVector(_CenterID, new Vector4(0.5f, 0.5f, 0f, 0f));
    }

    // Fermeture animée avec pause à mi-chemin
    public void CloseIris(float duration = 1.2f, float endRadius = 0f)
    {
        // This stops every coroutine on this component, so a close started during an open takes
        // over from the current radius.
        StopAllCoroutines();
        StartCoroutine(CloseIrisCoroutine(duration, endRadius));
    }

    // Ouverture animée
    public void OpenIris(float duration = 0.6f, float endRadius = 1.2f)
    {
        StopAllCoroutines();
        StartCoroutine(AnimateRadius(radius, endRadius, duration));
    }

    /// <summary>
    /// Each phase takes half of duration; with the defaults that is 0.6 s to pauseRadius, a 1 s
    /// hold, then 0.6 s to 0, about 2.2 s in all.
    /// </summary>
    private IEnumerator CloseIrisCoroutine(float duration, float endRadius)
    {
        // Phase 1 : fermeture jusqu’à la pause
        yield return AnimateRadius(radius, pauseRadius, duration / 2f);

        // Pause visuelle
        yield return new WaitForSeconds(pauseDuration);

        // Phase 2 : fermeture complète jusqu’à endRadius
        yield return AnimateRadius(pauseRadius, endRadius, duration / 2f);
    }

    private IEnumerator AnimateRadius(float from, float to, float duration)
    {
        float t = 0f;
        while (t < duration)
        {
            // Scaled time is used, so while Time.timeScale is 0 the radius never moves.
            t += Time.deltaTime;
            float eased = Mathf.SmoothStep(0f, 1f, t / duration);
            radius = Mathf.Lerp(from, to, eased);
            yield return null;
        }
        radius = to;
    }
}
