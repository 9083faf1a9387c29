/*
 * A vector PID controller. Each Update call adds the error times the frame time to an integral,
 * takes the rate of change from the previous error, and returns the weighted sum of the three
 * terms.
 */
using UnityEngine;

public class VectorPid
{
    public float dFactor;
    private Vector3 integral;
    private Vector3 lastError;

    public float iFactor;

    public float pFactor;

    public VectorPid(float pFactor, float iFactor, float dFactor)
    {
        this.pFactor = pFactor;
        this.iFactor = iFactor;
        this.dFactor = dFactor;
    }

    public Vector3 Update(Vector3 currentError, float timeFrame)
    {
        integral += currentError*timeFrame;
        // The first call compares against a zero lastError, so a large initial error gives a
        // derivative spike, and a timeFrame of zero divides by zero.
        var deriv = (currentError - lastError)/timeFrame;
        lastError = currentError;
        return currentError*pFactor
               + integral*iFactor
               + deriv*dFactor;
    }
}
