using UnityEngine;

/// <summary>
/// Holds each player slot's base and path positions, read in Awake from the scene's transforms.
/// </summary>
public class GlobalStorage : MonoBehaviour
{
    public static GlobalStorage instance;
    /// <summary>
    /// One parent per player slot; its children, in order, stand on that player's base positions
    /// and path squares.
    /// </summary>
    public Transform[] playerBases, playerPaths;
    public Vector3[][] playerPositions, playersPathPositions;

    private void Awake()
    {
        instance = this;
        playerPositions = ChildPositions(playerBases);
        playersPathPositions = ChildPositions(playerPaths);
    }

    Vector3[][] ChildPositions(Transform[] parents)
    {
        Vector3[][] positions = new Vector3[parents.Length][];
        for (int slot = 0; slot < parents.Length; slot++)
        {
            positions[slot] = new Vector3[parents[slot].childCount];
            for (int i = 0; i < positions[slot].Length; i++)
            {
                positions[slot][i] = parents[slot].GetChild(i).position;
            }
        }
        return positions;
    }
}
