/*
 * Spawns pooled particle effects at the positions that SpawnParticle events carry.
 */
using UnityEngine;

public class CT_ParticleSpawner : MonoBehaviour {
    public CT_Particle_Pool[] ParticleList;

    void OnEnable() {
        CT_Event.OnSpawnSomeParticleE += CT_Event_OnSpawnSomeParticleE;
    }

    void OnDisable() {
        CT_Event.OnSpawnSomeParticleE -= CT_Event_OnSpawnSomeParticleE;
    }

    private void CT_Event_OnSpawnSomeParticleE(Vector3 world_post, GAME_PARTICLES_TYPE type) {
        // The enum value is used as the array index, so ParticleList must be ordered to match
        // GAME_PARTICLES_TYPE.
        ParticleList[(int)type].SpawnItem(world_post);
    }
}
