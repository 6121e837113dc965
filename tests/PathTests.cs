/*
 * Checks that a PathController registers itself and collects only its active child nodes once the
 * game steps.
 */
using Simulation;
using UnityEngine;
using Xunit;

public class PathTests
{
    [Fact]
    public void PathRegistersItsActiveNodesOnStart()
    {
        TestGame game = new TestGame();
        GameObject pathObject = new GameObject("path");
        PathController path = pathObject.AddComponent<PathController>();
        PathNode first = AddNode(pathObject, new Vector3(1f, 0f, 0f));
        PathNode second = AddNode(pathObject, new Vector3(2f, 0f, 0f));
        // An inactive node is left out of the path's node list.
        AddNode(pathObject, new Vector3(3f, 0f, 0f)).gameObject.SetActive(false);
        // Moved after being added but before the step; the last assert shows the node keeps the
        // position it had when added.
        first.transform.position = new Vector3(9f, 0f, 0f);

        game.Step();

        Assert.Contains(path, game.Get<PathRegistry>().paths);
        Assert.Equal(new[] { first, second }, path.nodes);
        Assert.Same(path, first.OwnerPath);
        Assert.Same(path, second.OwnerPath);
        Assert.Contains(path.StartingNode, path.nodes);
        Assert.Equal(new Vector3(1f, 0f, 0f), first.position);
    }

    static PathNode AddNode(GameObject pathObject, Vector3 position)
    {
        GameObject nodeObject = new GameObject("node");
        nodeObject.transform.SetParent(pathObject.transform);
        nodeObject.transform.position = position;
        PathNode node = nodeObject.AddComponent<PathNode>();
        return node;
    }
}
