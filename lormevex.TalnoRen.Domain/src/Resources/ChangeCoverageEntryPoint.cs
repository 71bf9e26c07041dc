/*
 * Seven named entry points, with AddPet as the default zero value.
 */
namespace lormevex.TalnoRen.Domain.Resources
{
    public enum ChangeCoverageEntryPoint
    {
        AddPet,
        EditPet,
        Summary,
        HomePage,
        MyPets,
        PetDetails,
        EditPetDetails
    }
}
