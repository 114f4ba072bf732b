public static partial class Levels { static void Race() {} }
