/*
 * Replays an effect made of an Animator and a set of particle systems. Awake fills in whichever of
 * the two was left unassigned from child objects and keeps the Animator off. Play enables it,
 * starts one fixed state and restarts each particle system. OnDisable turns the Animator off again
 * until the next Play.
 */
using UnityEngine;

namespace Revolt3.Effect
{
    public class Ani_Particles : MonoBehaviour
    {

        [SerializeField]
        private Animator EF_Ani ;
        [SerializeField]
        private ParticleSystem[] EF_Particles ;

        void OnDisable()
        {
            if ( EF_Ani != null )
                EF_Ani.enabled = false ;

        }

        void Awake()
        {
            if ( EF_Particles == null || EF_Particles.Length == 0 )
            {
                EF_Particles = GetComponentsInChildren<ParticleSystem>( );

            }

            if ( EF_Ani == null )
            {
                EF_Ani = GetComponentInChildren<Animator>( );
                if ( EF_Ani != null )
                    EF_Ani.enabled = false ;

            }
        }


        public void Play( )
        {
            if ( EF_Ani != null )
            {
                EF_Ani.enabled = true ;
                EF_Ani.Play( "Base Layer.EF_Wealth_change_ani_1" );

            }

            if ( EF_Particles != null || EF_Particles.Length > 0 )
            {
                for ( int i = 0; i < EF_Particles.Length; i++ )
                {
                    // Clearing before Play removes live particles, so repeated calls start from an
                    // empty system.
                    EF_Particles[i].Clear( );
                    EF_Particles[i].Play( );

                }

            }

        }
    }

}
