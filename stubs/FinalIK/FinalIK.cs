// Stand-in for Final IK (not the real IK solvers): keeps the target and weight it is given; no bones move.
using UnityEngine;

namespace RootMotion.FinalIK
{
    [System.Serializable]
    public class IKSolver
    {
        public Vector3 IKPosition;
        [Range(0f, 1f)]
        public float IKPositionWeight = 1f;
    }

    [System.Serializable]
    public class IKSolverAim : IKSolver
    {
    }

    [System.Serializable]
    public class IKSolverFABRIK : IKSolver
    {
    }

    /// <summary>Aims a bone chain at solver.IKPosition.</summary>
    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();
    }

    /// <summary>Reaches a bone chain to solver.IKPosition.</summary>
    public class FABRIK : MonoBehaviour
    {
        public IKSolverFABRIK solver = new IKSolverFABRIK();
    }
}
