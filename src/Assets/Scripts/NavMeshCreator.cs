/*
 * Adds a NavMeshSurface to the plane and bakes a navigation mesh from the plane's children at the
 * given voxel size.
 */
using UnityEngine;
using UnityEngine.AI;

public static class NavMeshCreator
{
    public static void buildNavMesh(GameObject plane, float voxelSize)
    {
        NavMeshSurface surface = plane.AddComponent<NavMeshSurface>();
        surface.collectObjects = CollectObjects.Children;
        surface.voxelSize = voxelSize;
        surface.BuildNavMesh();
    }
}
