using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// A button as the scene wires it: pressing it calls the handler sMethod on target (with iArg when it is 0 or more).
    /// </summary>
    public class Btn : MonoBehaviour
    {
        public string sName;
        public Component target;
        public string sMethod;
        public int iArg = -1;

        public void Press()
        {
            MethodInfo m = target.GetType().GetMethod(sMethod);
            try
            {
                m.Invoke(target, iArg < 0 ? null : new object[] { iArg });
            }
            catch (TargetInvocationException e)
            {
                Engine.errors.Add(e.InnerException.ToString());
                Engine.Print("[error] " + e.InnerException);
            }
        }
    }

    /// <summary>
    /// A blank placeholder for the game's art (background, vehicle, costume part, job image, tutorial overlay).
    /// </summary>
    public class Art : MonoBehaviour
    {
    }
}
