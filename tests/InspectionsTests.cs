/*
 * Checks inspections and their survey categories against the test database. It covers round trips
 * of both, their info lists filtered by parent oid, the removal of an inspection's categories
 * along with it, and the rules on inspector, date, condition category and survey index.
 * NewCategory fills in a condition category the lookup knows, because without one a category
 * breaks its required rule. NewCategory takes the parent oid as given, so the tests also use oids
 * with no saved inspection behind them.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace QuateRio.Mobile.Supports.Business.Tests
{
  public class InspectionsTests
  {
    /// <summary>
    /// Today in the MM/dd/yy text the objects use, with '/' fixed whatever the machine's culture.
    /// </summary>
    static readonly string today = DateTime.Now.ToString("MM'/'dd'/'yy", CultureInfo.InvariantCulture);

    public InspectionsTests()
    {
      TestDatabase.Create();
    }

    static SupportsInspectionsSurveyCategories NewCategory(int inspectionOid)
    {
      SupportsInspectionsSurveyCategories category = SupportsInspectionsSurveyCategories.NewSupportsInspectionsSurveyCategories(inspectionOid);
      category.ConditionCategory = "Pole";
      return category;
    }

    [Fact]
    public void NewInspectionIsSavedReadUpdatedAndDeletedWithItsCategories()
    {
      SupportsInspections created = SupportsInspections.NewSupportsInspections(1);
      // A new inspection is dated today and, as the rule test below shows, is valid as created.
      Assert.Equal(today, created.Date);
      created.InspectedBy = "Bob";
      int oid = created.Save().Oid;

      SupportsInspections read = SupportsInspections.GetSupportsInspections(oid);
      Assert.Equal(1, read.ParentOid);
      Assert.Equal("Bob", read.InspectedBy);
      Assert.Equal(today, read.Date);
      // OCI is nullable and stays null when it is never set.
      Assert.Null(read.OCI);

      read.InspectedBy = "Alice";
      read.Save();
      Assert.Equal("Alice", SupportsInspections.GetSupportsInspections(oid).InspectedBy);

      // The category saved under this inspection goes with it: after the inspection is deleted,
      // the category's row no longer exists either.
      int categoryOid = NewCategory(oid).Save().Oid;
      Assert.True(SupportsInspections.CanDelete(oid));
      SupportsInspections.DeleteSupportsInspections(oid);
      Assert.False(SupportsInspections.Exists(oid));
      Assert.False(SupportsInspectionsSurveyCategories.Exists(categoryOid));
    }

    [Fact]
    public void SupportsInspectionsInfoListHoldsOnlyThatSupportsInspections()
    {
      int oid = SupportsInspections.NewSupportsInspections(2).Save().Oid;
      SupportsInspections.NewSupportsInspections(3).Save();

      SupportsInspectionsInfoList list = SupportsInspectionsInfoList.GetList(2);
      Assert.Equal(new[] { oid }, list.Select(info => info.Oid));
      Assert.Equal(today, list[0].Date);
    }

    [Fact]
    public void SurveyCategoryIsSavedWithAnIndexOrARating()
    {
      // 500 is only a parent oid that sets this category apart in the tests below; its Index and
      // Rating show how the two survey values are stored.
      SupportsInspectionsSurveyCategories created = NewCategory(500);
      created.Index = 55.5;
      created.Notes = "Rust at the base";
      int oid = created.Save().Oid;

      SupportsInspectionsSurveyCategories read = SupportsInspectionsSurveyCategories.GetSupportsInspectionsSurveyCategories(oid);
      Assert.Equal(500, read.ParentOid);
      Assert.Equal("Pole", read.ConditionCategory);
      Assert.Equal(55.5, read.Index);
      // With an index set, Rating reads back as an empty string rather than null.
      Assert.Equal("", read.Rating);
      Assert.Equal("Rust at the base", read.Notes);

      read.Rating = "Poor";
      read.Save();
      read = SupportsInspectionsSurveyCategories.GetSupportsInspectionsSurveyCategories(oid);
      // Setting Rating cleared Index, so the saved row holds only the rating and Index reads back
      // null.
      Assert.Null(read.Index);
      Assert.Equal("Poor", read.Rating);

      Assert.True(SupportsInspectionsSurveyCategories.CanDelete(oid));
      SupportsInspectionsSurveyCategories.DeleteSupportsInspectionsSurveyCategories(oid);
      Assert.False(SupportsInspectionsSurveyCategories.Exists(oid));
    }

    [Fact]
    public void SurveyCategoriesInfoListHoldsOnlyThatInspectionsCategories()
    {
      SupportsInspectionsSurveyCategories category = NewCategory(600);
      category.Index = 80;
      int oid = category.Save().Oid;
      NewCategory(601).Save();

      SupportsInspectionsSurveyCategoriesInfoList list = SupportsInspectionsSurveyCategoriesInfoList.GetList(600);
      Assert.Equal(new[] { oid }, list.Select(info => info.Oid));
      // The info list carries Index and ConditionCategory from the row, so a list entry can be
      // shown without fetching the object.
      Assert.Equal(80, list[0].Index);
      Assert.Equal("Pole", list[0].ConditionCategory);
    }

    [Fact]
    public void InspectionNeedsAKnownInspectorAndADate()
    {
      SupportsInspections inspection = SupportsInspections.NewSupportsInspections(1);
      // A new inspection passes all its rules, so each later step breaks exactly one of them.
      Assert.True(inspection.IsValid);
      inspection.InspectedBy = "Mallory";
      Assert.Equal(new[] { "InspectedBy does not exist." }, inspection.BrokenRulesCollection.Select(rule => rule.Description));
      inspection.InspectedBy = "Alice";
      // An empty date breaks a rule on the Date property; only the property is compared, not the
      // message text.
      inspection.Date = "";
      Assert.Equal(new[] { "Date" }, inspection.BrokenRulesCollection.Select(rule => rule.Property));
    }

    [Fact]
    public void SurveyIndexStaysWithinZeroAndHundred()
    {
      SupportsInspectionsSurveyCategories category = NewCategory(1);
      // The range is inclusive at both ends: -0.5 and 100.1 break the rule, while 0 and 100 pass.
      category.Index = -0.5;
      Assert.False(category.IsValid);
      category.Index = 0;
      Assert.True(category.IsValid);
      category.Index = 100.1;
      Assert.Equal(new[] { "Index must be between 0 and 100 inclusive." }, category.BrokenRulesCollection.Select(rule => rule.Description));
      category.Index = 100;
      Assert.True(category.IsValid);
    }

    [Fact]
    public void SurveyRatingAndIndexClearEachOther()
    {
      SupportsInspectionsSurveyCategories category = NewCategory(1);
      category.Index = 40;
      // Rating and Index exclude each other: setting one clears the other, Index to null and
      // Rating to an empty string.
      category.Rating = "Good";
      Assert.Null(category.Index);
      category.Index = 60;
      Assert.Equal("", category.Rating);
    }

    [Fact]
    public void SurveyConditionCategoryIsRequiredAndMustExist()
    {
      SupportsInspectionsSurveyCategories category = SupportsInspectionsSurveyCategories.NewSupportsInspectionsSurveyCategories(1);
      // A fresh category has no condition category, so only its required rule breaks; an unknown
      // value then breaks the existence rule instead, and a known one clears both.
      Assert.Equal(new[] { "ConditionCategory" }, category.BrokenRulesCollection.Select(rule => rule.Property));
      category.ConditionCategory = "Arm";
      Assert.Equal(new[] { "ConditionCategory does not exist." }, category.BrokenRulesCollection.Select(rule => rule.Description));
      category.ConditionCategory = "Pole";
      Assert.True(category.IsValid);
    }
  }
}
