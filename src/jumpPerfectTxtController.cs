using UnityEngine;
using DG.Tweening;
using DarkTonic.CoreGameKit;
using TMPro;

public class jumpPerfectTxtController : MonoBehaviour
{
    public string perfectTxt = string.Empty;
    public Vector3 oriPos = Vector3.zero;

    private void Start()
    {
    }
    /// <summary>
    /// Pooled text may still be faded from an earlier use, so DOFade with duration 0 restores full
    /// opacity at once. OnEnable runs on every spawn, so both blendable moves, which add up, start here.
    /// </summary>
    private void OnEnable()
    {
        gameObject.GetComponent<TextMeshPro>().DOFade(1, 0f);
        gameObject.GetComponent<TextMeshPro>().SetText(perfectTxt);
        transform.DOBlendableMoveBy(new Vector3(0, 1, 0), 1f);
        transform.DOBlendableMoveBy(new Vector3(0.5f, 0, 0), 1f).onComplete = delegate
        {
            despawn();
        };
    }

    private void OnDisable()
    {
        DOTween.Kill(transform);
    }

    // Update is called once per frame
    private void Update()
    {

    }

    void despawn()
    {
        PoolBoss.Despawn(transform);
    }

}
