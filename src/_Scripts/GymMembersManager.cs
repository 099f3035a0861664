/*
 * Spawns members on a repeating timer and removes each one when it reaches the end of its path,
 * keeping the live ones in gymMembers. Every member walks the same path, the walking points in
 * order, flattened onto the ground plane.
 */
using System.Collections.Generic;
using UnityEngine;

// Spawns the gym's members (as many as the user has) walking along the gym's walking points.
public class GymMembersManager : MonoBehaviour
{
    [SerializeField] private GymMember memberPrefab;
    [SerializeField] private Transform[] walkingPoints;
    [SerializeField] private float spawnInterval = 3f;

    private List<GymMember> gymMembers = new List<GymMember>();

    public List<GymMember> GetGymMembers()
    {
        return gymMembers;
    }

    public void StartSpawningMembers()
    {
        // Cancelling first means repeated calls keep a single timer; the first spawn happens
        // immediately.
        CancelInvoke("SpawnMember");
        InvokeRepeating("SpawnMember", 0f, spawnInterval);
    }

    public void StopSpawningMembers(bool removeMembers)
    {
        CancelInvoke("SpawnMember");
        if (removeMembers)
        {
            foreach (var member in gymMembers)
                Destroy(member.gameObject);
            gymMembers.Clear();
        }
    }

    private void SpawnMember()
    {
        // Skips only this tick: with no user, a full roster or fewer than two points nothing
        // spawns, but the timer keeps running.
        if (AccountState.User == null || gymMembers.Count >= AccountState.User.Members.Count || walkingPoints.Length < 2)
            return;

        GymMember member = Instantiate(memberPrefab.gameObject).GetComponent<GymMember>();
        member.transform.SetParent(transform);
        member.transform.position = walkingPoints[0].position;

        var path = new List<Vector2>();
        // Each point's x and z become the 2D path, and its height is dropped.
        foreach (var point in walkingPoints)
            path.Add(new Vector2(point.position.x, point.position.z));

        member.Init(MemberFinishedWalking);
        member.StartMoving(path);
        gymMembers.Add(member);
    }

    private void MemberFinishedWalking(GymMember member)
    {
        // Freeing the slot lets a later tick spawn a replacement.
        gymMembers.Remove(member);
        Destroy(member.gameObject);
    }
}
