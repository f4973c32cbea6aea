using Xunit;
public class SmokeTests { [Fact] public void Loads() => Assert.NotNull(typeof(Akte.ServerProcesses.Applications.AutoAufgaben.Aufgabenart)); }
