// Stand-in for the Unity engine: navigation (no mesh: every point is walkable, paths are straight lines).
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>Every point is on the mesh: the nearest is the point itself.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // The maxDistance and areaMask arguments play no part in the result here, and the call
            // never returns false. Unity returns false when no mesh point lies within maxDistance.
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, mask = areaMask, hit = true };
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            // The areaMask argument is ignored and the call never fails. Unity returns false, or a
            // partial or invalid status, when no full path exists.
            path.m_Corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    /// <summary>Moves its transform straight toward the destination at speed each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> s_Agents = new List<NavMeshAgent>();

        float m_Speed = 3.5f, m_AngularSpeed = 120f, m_StoppingDistance;
        int m_AreaMask = NavMesh.AllAreas;
        bool m_UpdatePosition = true, m_UpdateRotation = true;
        [NonSerialized] Vector3[] m_Path = new Vector3[0];
        [NonSerialized] int m_Corner;
        [NonSerialized] bool m_IsStopped;
        [NonSerialized] Vector3 m_Velocity;

        public NavMeshAgent() { s_Agents.Add(this); }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float angularSpeed { get { return m_AngularSpeed; } set { m_AngularSpeed = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
        public int areaMask { get { return m_AreaMask; } set { m_AreaMask = value; } }
        public bool updatePosition { get { return m_UpdatePosition; } set { m_UpdatePosition = value; } }
        public bool updateRotation { get { return m_UpdateRotation; } set { m_UpdateRotation = value; } }

        public bool isOnNavMesh { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Always false here, because paths are set at once. In Unity, path requests run
        /// asynchronously, so pathPending can be true for a while after SetDestination.
        /// </summary>
        public bool pathPending { get { return false; } }
        public bool hasPath { get { return m_Path.Length > 0; } }
        /// <summary>
        /// Setting velocity here only stores the value, and the next Step overwrites it. In Unity,
        /// setting velocity drives the agent's movement by hand.
        /// </summary>
        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        public Vector3 destination
        {
            get { return hasPath ? m_Path[m_Path.Length - 1] : transform.position; }
            set { SetDestination(value); }
        }

        public bool isStopped
        {
            get { return m_IsStopped; }
            set { m_IsStopped = value; if (value) m_Velocity = Vector3.zero; }
        }

        public NavMeshPath path
        {
            get
            {
                NavMeshPath p = new NavMeshPath();
                p.m_Corners = (Vector3[])m_Path.Clone();
                p.status = hasPath ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid;
                return p;
            }
            set { SetPath(value); }
        }

        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0f;
                float d = 0f;
                Vector3 from = transform.position;
                for (int i = m_Corner; i < m_Path.Length; i++)
                {
                    d += Vector3.Distance(from, m_Path[i]);
                    from = m_Path[i];
                }
                return d;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isOnNavMesh) return false;
            m_Path = new[] { target };
            m_Corner = 0;
            m_IsStopped = false;
            return true;
        }

        public bool SetPath(NavMeshPath p)
        {
            if (!isOnNavMesh || p == null || p.m_Corners.Length == 0) return false;
            m_Path = (Vector3[])p.m_Corners.Clone();
            m_Corner = 0;
            m_IsStopped = false;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath p)
        {
            if (!isOnNavMesh) return false;
            return NavMesh.CalculatePath(transform.position, targetPosition, m_AreaMask, p);
        }

        public void ResetPath()
        {
            m_Path = new Vector3[0];
            m_Corner = 0;
            m_Velocity = Vector3.zero;
            m_IsStopped = false;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { m_IsStopped = false; }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        public void Move(Vector3 offset)
        {
            if (isOnNavMesh) transform.position += offset;
        }

        internal static void UpdateAgents()
        {
            s_Agents.RemoveAll(a => a.m_Destroyed);
            foreach (NavMeshAgent a in s_Agents.ToArray())
                if (!a.m_Destroyed && a.m_GameObject != null && a.m_GameObject.m_Live && a.isOnNavMesh) a.Step(Time.deltaTime);
        }

        void Step(float dt)
        {
            if (!hasPath || m_IsStopped || dt <= 0f) { m_Velocity = Vector3.zero; return; }
            Vector3 pos = transform.position;
            float budget = m_Speed * dt;
            Vector3 moved = Vector3.zero;
            while (m_Corner < m_Path.Length && budget > 0f)
            {
                bool last = m_Corner == m_Path.Length - 1;
                Vector3 target = m_Path[m_Corner];
                float dist = Vector3.Distance(pos, target);
                float stopAt = last ? m_StoppingDistance : 0f;
                if (dist <= stopAt) { if (last) break; m_Corner++; continue; }
                float step = Math.Min(budget, dist - stopAt);
                Vector3 dir = (target - pos) / dist;
                pos += dir * step;
                moved += dir * step;
                budget -= step;
                if (!last && step >= dist - 1e-5f) m_Corner++;
            }
            m_Velocity = moved / dt;
            if (m_UpdatePosition) transform.position = pos;
            if (m_UpdateRotation && moved.sqrMagnitude > 1e-10f)
            {
                Vector3 flat = new Vector3(moved.x, 0f, moved.z);
                if (flat.sqrMagnitude > 1e-10f)
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), m_AngularSpeed * dt);
            }
        }

        internal static void ResetAgents() { s_Agents.Clear(); }
    }
}
