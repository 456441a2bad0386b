using SimpleAI.Planning;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleAI.Navigation
{
    /// <summary>
    /// Anything that asks a path terrain for a route implements this. Exactly one of the two
    /// callbacks reports how a request ended.
    /// </summary>
    public interface IPathAgent
    {
        /// <summary>
        /// The 2D foot position of the agent on a path terrain. This should
        /// return the world-space (x,z) position of where the agent's feet
        /// are at. There is no (y)!
        /// </summary>
        Vector3 GetPathAgentFootPos();

        /// <summary>
        /// This is called by an IPathRequestQuery to notify the query holder
        /// that his request for a path succeeded.
        /// </summary>
        void OnPathAgentRequestSucceeded(IPathRequestQuery request);

        /// <summary>
        /// This is called by an IPathRequestQuery to notify the query holder
        /// that his request for a path failed.
        /// </summary>
        void OnPathAgentRequestFailed();
    }

    /// <summary>
    /// A single path request from a start to a goal. Read the solution getters only after
    /// HasCompleted returns true, because before that no path exists.
    /// </summary>
    public interface IPathRequestQuery
    {
        /// <summary>
        /// Get me the solution path of node indices that can take me between
        /// to node indices in some predefined tile. This should return a
        /// list of node indicices that make up the found path. Each node
        /// in the list denotes a node on the path that one must pass through
        /// to get from the start point to the goal.
        /// </summary>
        /// <returns></returns>
        LinkedList<Node> GetSolutionPath();

        /// <summary>
        /// Get me the solution path of worldspace point coordinates that
        /// represent the solution path found. Each point in the path is 
        /// a corresponding wspace point of any node in the GetSolutionPath()
        /// list. The list order is of form start -> midpt1 -> midpt2 -> goal.
        /// </summary>
        Vector3[] GetSolutionPath(IPathTerrain world);

        /// <summary>
        /// Get back the start or source position for which I'm trying to
        /// navigate. This should return a valid (x,y,z) point somewhere
        /// on the navmesh. 
        /// </summary>
        Vector3 GetStartPos();

        /// <summary>
        /// Get back the goal or target position for which I'm trying to
        /// navigate. This should return a valid (x,y,z) point somewhere
        /// on the navmesh.
        /// </summary>
        Vector3 GetGoalPos();

        /// <summary>
        /// Get me the path agent that made this request for the query.
        /// </summary>
        IPathAgent GetPathAgent();

        /// <summary>
        /// Return whether or not this path request query has finished
        /// processing or not.
        /// </summary>
        bool HasCompleted();

        /// <summary>
        /// Return whether or not this path request query has successfully
        /// completed. A query can be completed, but not necessarily mean
        /// that it succeeded in finding a path. 
        /// </summary>
        bool HasSuccessfullyCompleted();

        /// <summary>
        /// Have notice if this path request query has failed.
        /// </summary>
        bool HasFailed();
    }

    /// <summary>
    /// A navmesh that the planner in IPlanningWorld can search. Node indices passed to these
    /// methods must lie from 0 up to GetNumNodes() minus 1.
    /// </summary>
    public interface IPathTerrain : IPlanningWorld
    {
        /// <summary>
        /// Given a world position, get me the closest node on this navmesh
        /// to it. 
        /// </summary>
        int GetPathNodeIndex(Vector3 pos);

        /// <summary>
        /// Given a nodes dijkstra plan index, find me the world position
        /// that this node represents on the navmesh. 
        /// </summary>
        Vector3 GetPathNodePos(int index);

        /// <summary>
        /// Given a path deduced from the navmesh, compute the arrays of
        /// portal end points with which to smooth the path between path
        /// points. In FPS lingo, smoothing between path points is often
        /// referred to as funnelling or funneling.
        /// </summary>
        void ComputePortalsForPathSmoothing(Vector3[] roughPath, out Vector3[] aPortalLeftEndPts, out Vector3[] aPortalRightEndPts);

        /// <summary>
        /// Is the given world position in bounds on this world 
        /// </summary>
        bool IsInBounds(Vector3 position);

        /// <summary>
        /// Given a world position, return the world position of a valid
        /// (x,y,z) that is on the floor of the tri that stradles the given
        /// position. Put another way, this will produce a world position
        /// with its y value adjusted to be just above the floor of the tri
        /// that the given position stradles.
        /// </summary>
        Vector3 GetValidPathFloorPos(Vector3 position);

        /// <summary>
        /// Get back the height of the navmesh terrain at the given position.
        /// Use this position if you just want the height, but you wanna
        /// avoid the cost of node cross lookup.
        /// </summary>
        float GetTerrainHeight(Vector3 position);
    }

    /// <summary>
    /// Defines the necessary elements to allow for one to query a world
    /// for planning stuffs. Currently this is used by IPathTerrain to
    /// hook up to the high level planning stuffs exposed by the
    /// DijkstraPlan stuffs.
    /// </summary>
    /// <remarks>
    /// The reason for not just exposing the dijkstra plan stuffs is that
    /// other things can provide support for the planning service which
    /// are not known by the dijkstra plan, current.
    /// </remarks>
    public interface IPlanningWorld
    {
        /// <summary>
        /// Find me the neighors of the node at a given index in the currently
        /// cached planning world. These will populate the given "neighbors"
        /// array and return the number of neighbors that it found for this
        /// node.
        /// </summary>
        int GetNeighbors(int index, ref int[] neighbors);

        /// <summary>
        /// Get the total number of nodes in the currently cached planning
        /// world.
        /// </summary>
        int GetNumNodes();

        /// <summary>
        /// Given two node indices in the the currently cached planning
        /// world, compute the heuristic distance between them and return
        /// the value. This is used for estimating how far one node is from
        /// another, so we know which direction to start exploring.
        /// </summary>
        float GetHCost(int startNodeIndex, int destNodeIndex);

        /// <summary>
        /// Given two node indices in the currently cached planning
        /// world, compute the real gcost distance between them and return
        /// the value. This is used for determining the real distance from
        /// one node to another, indicating which nodes have actual obstacles
        /// inbetween themselves.
        /// </summary>
        float GetGCost(int startNodeIndex, int destNodeIndex);

        /// <summary>
        /// Given an node index, find me out if the node at that index has
        /// been tagged off as "blocked" or "unblocked". By default, all nodes
        /// are unblocked, but by setting an node as blocked, you are telling
        /// this PlanningWorld not to path plan over it.
        /// </summary>
        bool IsNodeBlocked(int index);
    }
}
