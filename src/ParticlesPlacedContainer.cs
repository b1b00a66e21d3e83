/*
 * Picks the tint from ImageLoader's particle colors by index before showing the particle.
 */
using UnityEngine;

public class ParticlesPlacedContainer : ParticleContainer
{
    public void ActiveParticle(int indexColor)
    {
        particleColor = ImageLoader.instance.particleColor[indexColor];
        ActiveParticle();
    }
}
