/*
 * Spawns a copy of the effect prefab picked by its type's offset, turns it to face a move
 * direction, optionally parents it, and schedules its own removal through ParticleController. Each
 * spawn is also kept in a list so that RemoveParticle_Total can clear every effect before its
 * timer ends.
 */
using System.Collections.Generic;
using UnityEngine;

//* On the scene object "ParticleManager": spawns the effect of a PARTICLE_* type for a while
public class ParticleManager : _ConstData
{
    //* effect prefabs, index = PARTICLE_* - PARTICLE_HIT_RAINBOW_01
    public GameObject[] array_Particle;

    private List<GameObject> list_Particle = new List<GameObject>();

    public void SetBoomParticle(int particleType, Vector3 createPos, float duration, bool isChild, GameObject parentObj, int direction)
    {
        // For example, PARTICLE_HIT_RAINBOW_01 + 3 gives index 3; an index outside the array, or
        // an empty slot, spawns nothing and returns quietly.
        int index = particleType - PARTICLE_HIT_RAINBOW_01;

        if (array_Particle == null || index < 0 || index >= array_Particle.Length || array_Particle[index] == null)
        {
            return;
        }

        GameObject obj_Particle = (GameObject)Instantiate(array_Particle[index], createPos, Quaternion.identity);
        //* MinionArrayManager.HeadMinionSpeedDefault finds the boost effect on the hero by this name
        obj_Particle.name = "BoomParticle(Clone)";

        // An unknown direction leaves the identity rotation; the other cases turn the effect in
        // steps of 90 degrees about the vertical axis.
        switch (direction)
        {
            case MOVE_DIRECTION_FORWARD:
                obj_Particle.transform.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case MOVE_DIRECTION_RIGHT:
                obj_Particle.transform.localEulerAngles = new Vector3(0, 90f, 0);
                break;
            case MOVE_DIRECTION_BACK:
                obj_Particle.transform.localEulerAngles = new Vector3(0, 180f, 0);
                break;
            case MOVE_DIRECTION_LEFT:
                obj_Particle.transform.localEulerAngles = new Vector3(0, 270f, 0);
                break;
        }

        // Setting transform.parent keeps the world position and rotation just set, so the effect
        // stays where it was spawned and then follows the parent.
        if (isChild && parentObj != null)
        {
            obj_Particle.transform.parent = parentObj.transform;
        }

        ParticleController g_ParticleControllerScript = obj_Particle.GetComponent<ParticleController>();
        // A prefab without the controller gets one here, so every spawn is removed after its
        // duration.
        if (g_ParticleControllerScript == null)
        {
            g_ParticleControllerScript = obj_Particle.AddComponent<ParticleController>();
        }
        g_ParticleControllerScript.RemoveParticleSelf(duration);

        // Entries whose timer has already destroyed them compare equal to null in Unity and are
        // pruned here, so the list does not keep growing.
        list_Particle.RemoveAll(obj => obj == null);
        list_Particle.Add(obj_Particle);
    }

    //* removes every effect still on screen (stage changes, restart, home)
    public void RemoveParticle_Total()
    {
        // The null check skips effects already removed by their timer.
        for (int i = 0; i < list_Particle.Count; i++)
        {
            if (list_Particle[i] != null)
            {
                Destroy(list_Particle[i]);
            }
        }
        list_Particle.Clear();
    }
}
