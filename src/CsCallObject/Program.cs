/*
 * Starts an Ox program, creates an object of an Ox class, then calls its members and sets one of
 * its data members, printing results to the console. The object lives in newobj, every member call
 * returns into store2, and store1 supplies the new member value. Failures at start-up or object
 * creation return without deleting the stores.
 */
using System;

namespace CsCallObject
{
    class Program
    {
        static void Main(string[] args)
        {
            // Only a result above 1 counts as a successful start.
            if ((Ox.OxMainCmd("-r- class_test"))<=1){
                System.Console.WriteLine("C#: Failed to start Ox program");
                return;
            }
            System.Console.WriteLine("C#: Ox program successfully started");

            IntPtr store1 = Ox.OxStoreCreate(1);
            IntPtr store2 = Ox.OxStoreCreate(1);
            IntPtr newobj = Ox.OxStoreCreate(1);

            if (Ox.FOxCreateObject("Test", newobj, IntPtr.Zero, 0)!=1){
                System.Console.WriteLine("C#:Failed to create object\n");
                return;
            }
            System.Console.WriteLine("C#: Created an object of class Test\n");

            if (Ox.FOxCallBackMember(newobj, "Print", store2, IntPtr.Zero, 0)!=1){
                System.Console.WriteLine("C#: Failed to call Test::Print");
                return;
            }
            // The return status is not checked; the type test below decides whether store2 is read
            // as a matrix.
            Ox.FOxCallBackMember(newobj, "ReturnMat", store2, IntPtr.Zero, 0);
            if (Ox.OxValHasType(store2,3)!=0){
                int matr = Ox.OxValGetMatr(store2);
                int matc = Ox.OxValGetMatc(store2);
                // One flat buffer holds every element, e.g. 2 x 3 gives 6 doubles.
                double[] matval = new double[matr*matc];
                System.Console.WriteLine("C#: Return value is a " + matr + " x " + matc + " matrix:");
                Ox.OxValGetVecr(store2, matval);
                // k walks the flat buffer continuously, so each printed row is the next run of
                // matc values.
                for (int i=0, k=0; i<matr; i++){
                    System.Console.Write("C: ");
                    for (var j=0; j<matc; j++) {
                        System.Console.Write(" " + matval[k]);
                        k++;
                    }
                    System.Console.WriteLine("");
                }
            }else{
            System.Console.WriteLine("C#: Return value is not a matrix");
            }

            // Sets the member to a 3 x 3 zero matrix, then calls Print again so the change shows.
            Ox.OxValSetMatZero(store1, 3, 3);
            Ox.FOxSetDataMember(newobj, "m_mX", store1);
            Ox.FOxCallBackMember(newobj, "Print", store2, IntPtr.Zero, 0);

            // Cleanup and exit
            Ox.OxStoreDelete(store1, 1);
            // The stores are deleted before the runtime shutdown calls.
            Ox.OxStoreDelete(store2, 1);
            Ox.OxStoreDelete(newobj, 1);
            Ox.OxRunExit();
            Ox.OxMainExit();
        }
    }
}
