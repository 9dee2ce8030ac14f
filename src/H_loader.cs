/*
 * Each time it is enabled, it spins its first child at -370 degrees per second about Z in unscaled
 * time and deactivates itself after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class H_loader : MonoBehaviour
{
    float Hide;
    void OnEnable()
    {
        Hide = 1.5f;
    }
    void Update()
    {
        Hide -= Time.unscaledDeltaTime;
        transform.GetChild(0).Rotate(0, 0, -370 * Time.unscaledDeltaTime);
        if(Hide < 0) gameObject.SetActive(false);
    }
}
