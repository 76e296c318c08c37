// Stand-in for the EVP vehicle physics asset: the input components a car carries. Vehicle physics
// is not simulated, so they have no behaviour here.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
    }

    public class VehicleRandomInput : MonoBehaviour
    {
    }
}
