// SKELETON (to be filled for issue 3)
using System;
using System.Collections.Generic;
using BELNOLIO.Adk;
using CalvaFen.DataTypes;
using CalvaFen.Models;

namespace CalvaFen.Controllers
{
    public class AdminController
    {
        public static AdminController Instance { get; } = new AdminController();

        public event WashYourRefDelegate WashYourRefHandler;

        public static void ConnectToAdk(AdkUtils adk) => throw new NotImplementedException();

        public Payment[] ResolveReferences(AdkUtils adk, Payment[] payments) => throw new NotImplementedException();

        public Overpayment[] CreatePayments(AdkUtils adk, Payment[] matched, PaymentTypeSettings prefs) => throw new NotImplementedException();
    }
}
