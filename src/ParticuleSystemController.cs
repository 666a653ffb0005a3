/*
 * Collects every ParticleSystem on this object and its children when it wakes, so a single Play
 * call starts them all.
 */
using UnityEngine;

public class ParticuleSystemController : MonoBehaviour
{   
    [SerializeField] private ParticleSystem[] particules;
    private void Awake()
    {
        // Replaces whatever array was set in the inspector with the children found at wake time.
        particules = GetComponentsInChildren<ParticleSystem>();
    }
    [ContextMenu("Play")]
    public void Play()
    {
        for (int i = 0; i < particules.Length; i++)
        {
            particules[i].Play();
        }
    }
}
