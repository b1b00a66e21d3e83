/*
 * Tints and shows the particle, then hides it 0.5 s later through Invoke; each call schedules its
 * own hide.
 */
using UnityEngine;

public class ParticleContainer : MonoBehaviour
{
    public Color particleColor;
    public GameObject particle;

    public void ActiveParticle()
    {
        particle.GetComponent<SpriteRenderer>().color = particleColor;
        particle.SetActive(true);
        Invoke("HideParticle", 0.5f);
    }

    private void HideParticle()
    {
        particle.SetActive(false);
    }
}
