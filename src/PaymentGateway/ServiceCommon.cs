using System;
using System.Collections;

namespace FT.PaymentGateway
{
    /// <summary>
    /// Runs a service operation "Class.Method" of this assembly in this process: Hashtable in, Hashtable out.
    /// When the operation throws, the Hashtable holds its message under "Exception".
    /// </summary>
    public static class ServiceCommon
    {
        public static Hashtable Run(string sOperation, Hashtable htInput)
        {
            try
            {
                string[] arrOperation = sOperation.Split('.');
                Type service = typeof(ServiceCommon).Assembly.GetType(typeof(ServiceCommon).Namespace + "." + arrOperation[0], true);
                return (Hashtable)service.GetMethod(arrOperation[1]).Invoke(Activator.CreateInstance(service), new object[] { htInput });
            }
            catch (Exception ex)
            {
                Hashtable htError = new Hashtable();
                htError.Add("Exception", (ex.InnerException ?? ex).Message);
                return htError;
            }
        }
    }
}
