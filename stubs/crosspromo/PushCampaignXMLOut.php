<?xml version="1.0" encoding="UTF-8"?>
<PushCampaigns about="Stand-in of the promo server's answer: a plain XML file that a plain file server gives">
  <PushCampaign>
    <Id>1</Id>
    <AppName>Harbour Puzzles</AppName>
    <PromoText>Try our puzzle game!</PromoText>
    <ButtonText>Install</ButtonText>
    <ButtonURL>market://details?id=com.examplestudio.harbourpuzzles</ButtonURL>
    <ImageURL>http://localhost:8080/harbourpuzzles.png</ImageURL>
    <ShowCount>3</ShowCount>
  </PushCampaign>
  <PushCampaign>
    <Id>2</Id>
    <AppName>Lighthouse Keeper</AppName>
    <PromoText>Keep the light burning.</PromoText>
    <ButtonText>Play</ButtonText>
    <ButtonURL>market://details?id=com.examplestudio.lighthouse</ButtonURL>
    <ImageURL>http://localhost:8080/lighthouse.png</ImageURL>
    <ShowCount>1</ShowCount>
  </PushCampaign>
</PushCampaigns>
